using System.Collections.Generic;

namespace MultiCameraReview.DataModel.Monitoring
{
    /// <summary>
    /// The disk that holds the cache and the live and past caches of each server on it.
    /// </summary>
    public class DiskCacheMonitoringInfo
    {
        public DiskCacheMonitoringInfo()
        {
            ServerLiveCacheMonitoringInfos = new List<ServerCacheMonitoringInfo>();
            ServerPastCacheMonitoringInfos = new List<ServerCacheMonitoringInfo>();
        }

        public string CachePath { get; set; }

        public FileSystemSize TotalDiskSize { get; set; }

        public FileSystemSize TotalDiskFreeSpace { get; set; }

        public FileSystemSize TotalDiskUsedSpace { get; set; }

        public FileSystemSize LiveCacheSize { get; set; }

        public FileSystemSize PastCacheSize { get; set; }

        public FileSystemSize TotalCacheSize { get; set; }

        public List<ServerCacheMonitoringInfo> ServerLiveCacheMonitoringInfos { get; set; }

        public List<ServerCacheMonitoringInfo> ServerPastCacheMonitoringInfos { get; set; }
    }
}
