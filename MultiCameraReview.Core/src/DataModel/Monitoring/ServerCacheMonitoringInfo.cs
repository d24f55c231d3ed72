namespace MultiCameraReview.DataModel.Monitoring
{
    /// <summary>
    /// The cache folder of one server: its size and block files.
    /// </summary>
    public class ServerCacheMonitoringInfo
    {
        public string ServerIp { get; set; }

        public string ServerName { get; set; }

        public FileSystemSize TotalSize { get; set; }

        public int BlockCount { get; set; }
    }
}
