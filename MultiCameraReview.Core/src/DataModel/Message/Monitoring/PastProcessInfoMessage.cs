using System.Collections.Generic;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.DataModel.Message.Monitoring
{
    public class PastProcessInfoMessage
    {
        public List<PastProcessMonitoringInfo> ChangedMonitoringInfo { get; set; }
    }
}
