using System.Collections.Generic;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.DataModel.Message.Monitoring
{
    public class LiveProcessInfoMessage
    {
        public List<LiveProcessMonitoringInfo> ChangedMonitoringInfo { get; set; }
    }
}
