using System.Collections.Generic;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.DataModel.Message.Monitoring
{
    public class RecorderInfoMessage
    {
        public List<RecorderMonitoringInfo> ChangedMonitoringInfo { get; set; }
    }
}
