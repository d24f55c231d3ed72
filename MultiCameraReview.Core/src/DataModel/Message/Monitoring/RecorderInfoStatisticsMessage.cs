using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.DataModel.Message.Monitoring
{
    public class RecorderInfoStatisticsMessage
    {
        public RecorderInfoStatistics ChangedMonitoringInfo { get; set; }
    }
}
