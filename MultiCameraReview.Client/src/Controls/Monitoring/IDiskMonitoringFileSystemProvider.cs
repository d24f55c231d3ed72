using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// File system access of the disk cache monitoring (sizes in MB).
    /// </summary>
    public interface IDiskMonitoringFileSystemProvider
    {
        float GetDirectorySize(string p);

        string[] GetFilesFromDirectory(string dir, string pattern);

        string[] GetDirectories(string dir);

        void UpdateDriveInfoForGivenPath(string path, DiskCacheMonitoringInfo monitoringInfosToSend);
    }
}
