using System.IO;
using System.Linq;

namespace Lib.AppLog
{
    /// <summary>
    /// Housekeeping of the folder given to Logger.Init.
    /// </summary>
    public static class LoggerManager
    {
        /// <summary>
        /// Deletes the oldest log files until at most maxCount remain and together they take no
        /// more than maxTotalSizeKb.
        /// </summary>
        public static void DeleteLogFileForNumber(int maxCount, long maxTotalSizeKb)
        {
            if (!Directory.Exists(Logger.LogDir))
            {
                return;
            }
            var files = new DirectoryInfo(Logger.LogDir).GetFiles("*.log")
                .OrderByDescending(f => f.LastWriteTimeUtc).ToList();
            long totalKb = 0;
            for (var i = 0; i < files.Count; i++)
            {
                totalKb += files[i].Length / 1024;
                if (i >= maxCount || totalKb > maxTotalSizeKb)
                {
                    try
                    {
                        files[i].Delete();
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
