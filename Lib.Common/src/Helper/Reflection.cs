/*
 * Reads a file's assembly version by loading that assembly into the current process.
 */
using System.Reflection;

namespace Lib.Common.Helper
{
    public static class Reflection
    {
        public static System.Version GetVersionInfo(string fileFullPath)
        {
            return Assembly.LoadFile(fileFullPath).GetName().Version;
        }
    }
}
