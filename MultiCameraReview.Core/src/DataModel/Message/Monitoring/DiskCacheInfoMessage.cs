using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.DataModel.Message.Monitoring
{
    public class DiskCacheInfoMessage
    {
        public DiskCacheMonitoringInfo ChangedMonitoringInfo { get; set; }
    }
}
