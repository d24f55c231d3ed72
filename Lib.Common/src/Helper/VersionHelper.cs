using System.Globalization;
using System.Reflection;

namespace Lib.Common.Helper
{
    /// <summary>
    /// 获取当前版本号
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// 获取当前版本号
        /// </summary>
        public static string GetVersionNumber()
        {
            // GetCallingAssembly returns the assembly of the method that called GetVersionNumber,
            // not this library.
            var version = Assembly.GetCallingAssembly().GetName().Version;

            var major = version.Major.ToString("D2", NumberFormatInfo.InvariantInfo);
            var minor = version.Minor.ToString("D2", NumberFormatInfo.InvariantInfo);
            var build = version.Build.ToString("D2", NumberFormatInfo.InvariantInfo);

            return string.Format("{0}.{1}.{2}", major, minor, build);
        }
    }
}
