using System.Diagnostics;

namespace Lib.Common.Helper
{
    public static class ProcessHelper
    {
        /// <summary>
        /// Memory of the current process, for error logs: working set, private and virtual bytes, in MB.
        /// </summary>
        public static string GetMemInfo()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return string.Format("WorkingSet={0}MB PrivateMemory={1}MB VirtualMemory={2}MB",
                    process.WorkingSet64 >> 20, process.PrivateMemorySize64 >> 20, process.VirtualMemorySize64 >> 20);
            }
        }
    }
}
