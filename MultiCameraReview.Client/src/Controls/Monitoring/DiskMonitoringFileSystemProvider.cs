using System.IO;
using System.Linq;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Reads directory and drive sizes from the disk for the cache monitoring. Sizes are in MB.
    /// </summary>
    public class DiskMonitoringFileSystemProvider : IDiskMonitoringFileSystemProvider
    {
        private const float OneMegaByte = 1024 * 1024;

        #region Static

        public static IDiskMonitoringFileSystemProvider Instance { get; set; }

        public static void Initialize(IDiskMonitoringFileSystemProvider instance)
        {
            Instance = instance;
        }

        #endregion

        public float GetDirectorySize(string p)
        {
            if (!Directory.Exists(p))
            {
                return 0;
            }
            return new DirectoryInfo(p).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) / OneMegaByte;
        }

        public string[] GetFilesFromDirectory(string dir, string pattern)
        {
            return Directory.Exists(dir) ? Directory.GetFiles(dir, pattern) : new string[0];
        }

        public string[] GetDirectories(string dir)
        {
            return Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0];
        }

        public void UpdateDriveInfoForGivenPath(string path, DiskCacheMonitoringInfo monitoringInfosToSend)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
            monitoringInfosToSend.TotalDiskFreeSpace = (FileSystemSize)(drive.TotalFreeSpace / OneMegaByte);
            monitoringInfosToSend.TotalDiskSize = (FileSystemSize)(drive.TotalSize / OneMegaByte);
            monitoringInfosToSend.TotalDiskUsedSpace = monitoringInfosToSend.TotalDiskSize - monitoringInfosToSend.TotalDiskFreeSpace;
        }
    }
}
