/*
 * Disk-monitoring file-system provider that returns fixed answers and ignores its arguments,
 * except in UpdateDriveInfoForGivenPath. That method fills the monitoring info only for the one
 * listed path, so tests can check both a known and an unknown drive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.Test.Infrastructure
{
    public class UnitTestDiskMonitoringFileSystemProvider : IDiskMonitoringFileSystemProvider
    {
        

        /// <summary>
        /// Matched by exact string comparison, so a different case or a trailing separator on the
        /// path counts as unknown.
        /// </summary>
        private readonly List<string> _availableDrives = new List<string>
        {
            @"C:\cache"
        };

        public UnitTestDiskMonitoringFileSystemProvider()
        {
            Console.WriteLine("UnitTestDiskMonitoringFileSystemProvider initialized");
        }

        public float GetDirectorySize(string p)
        {
            // Every directory reports the same size, whatever path is given.
            return 1000; // set directory is 1000MB
        }

        public string[] GetFilesFromDirectory ( string dir, string pattern )
        {
            return new[]{ "TestFileA", "TestFileB", "TestFileC" };
        }

        public string[] GetDirectories(string dir)
        {
            // Backslashes are swapped for the platform separator; on Windows the strings are
            // unchanged, and two of the entries keep a trailing separator.
            return new[] { @"C:\cache\TestDirA", @"C:\cache\110592266", @"C:\cache\2207744266\", @"C:\cache\362250506\" }
                .Select(d => d.Replace('\\', System.IO.Path.DirectorySeparatorChar)).ToArray();
        }

        public void UpdateDriveInfoForGivenPath(string path, DiskCacheMonitoringInfo monitoringInfosToSend)
        {
            // For any other path the passed object is left exactly as the caller supplied it.
            if (_availableDrives.Contains(path))
            {
                monitoringInfosToSend.TotalDiskFreeSpace = (FileSystemSize) 1.048576E+06f; // 1TB
                monitoringInfosToSend.TotalDiskSize = (FileSystemSize) 1.0737418E+09f; // 1PB (TB)
                // Used space is derived from the two values above instead of being set directly,
                // so the three stay consistent.
                monitoringInfosToSend.TotalDiskUsedSpace = monitoringInfosToSend.TotalDiskSize -
                                                           monitoringInfosToSend.TotalDiskFreeSpace;
            }
        }
    }
}
