using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel.Message.Monitoring;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Measures the low-res disk cache: drive usage, and per server the live and past cache folders
    /// (each folder is named after the server ip written as a number), then sends a DiskCacheInfoMessage.
    /// </summary>
    public class CacheMonitoring
    {
        private const string ParseIpError = "[Error when parsing ip]";
        private const string LiveCacheFolder = "Live";
        private const string PastCacheFolder = "Past";
        private const string BlockFilePattern = "*";

        public void DoCacheMonitoring(string cachePath)
        {
            var fileSystem = DiskMonitoringFileSystemProvider.Instance;
            var monitoringInfo = new DiskCacheMonitoringInfo { CachePath = cachePath };
            fileSystem.UpdateDriveInfoForGivenPath(cachePath, monitoringInfo);

            monitoringInfo.ServerLiveCacheMonitoringInfos = fileSystem.GetDirectories(Path.Combine(cachePath, LiveCacheFolder))
                .Select(GetServerCacheMonitoringInfo).ToList();
            monitoringInfo.ServerPastCacheMonitoringInfos = fileSystem.GetDirectories(Path.Combine(cachePath, PastCacheFolder))
                .Select(GetServerCacheMonitoringInfo).ToList();

            monitoringInfo.LiveCacheSize = (FileSystemSize)monitoringInfo.ServerLiveCacheMonitoringInfos.Sum(i => i.TotalSize.Value);
            monitoringInfo.PastCacheSize = (FileSystemSize)monitoringInfo.ServerPastCacheMonitoringInfos.Sum(i => i.TotalSize.Value);
            monitoringInfo.TotalCacheSize = (FileSystemSize)(monitoringInfo.PastCacheSize.Value + monitoringInfo.LiveCacheSize.Value);

            SendMonitoringInfos(monitoringInfo);
        }

        public void SendMonitoringInfos(DiskCacheMonitoringInfo monitoringInfo)
        {
            MessageSender.SendMessage(new DiskCacheInfoMessage { ChangedMonitoringInfo = monitoringInfo });
        }

        /// <summary>
        /// A folder name is the server ip as a 32-bit number (first octet in the low byte).
        /// </summary>
        public string GetServerIpFromFolderName(string folderName)
        {
            int ip;
            if (int.TryParse(folderName, out ip))
            {
                return new IPAddress((uint)ip).ToString();
            }

            LogWriter.Write(TraceEventType.Warning, "CacheMonitoring::GetServerIpFromFolderName can't parse {0}", folderName);
            return folderName + ParseIpError;
        }

        private ServerCacheMonitoringInfo GetServerCacheMonitoringInfo(string serverFolder)
        {
            var fileSystem = DiskMonitoringFileSystemProvider.Instance;
            var serverIp = GetServerIpFromFolderName(Path.GetFileName(serverFolder.TrimEnd(Path.DirectorySeparatorChar)));
            return new ServerCacheMonitoringInfo
            {
                ServerIp = serverIp,
                ServerName = ServerConfigurationProvider.Instance.GetServerNameFromIp(serverIp),
                TotalSize = (FileSystemSize)fileSystem.GetDirectorySize(serverFolder),
                BlockCount = fileSystem.GetFilesFromDirectory(serverFolder, BlockFilePattern).Length
            };
        }
    }
}
