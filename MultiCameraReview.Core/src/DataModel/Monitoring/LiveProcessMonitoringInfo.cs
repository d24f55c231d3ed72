using System;

namespace MultiCameraReview.DataModel.Monitoring
{
    public class LiveProcessMonitoringInfo
    {
        public TimeSpan ElapsedTimeSinceLastKeepAlive { get; set; }

        public ProcessInfo ProcessInfo { get; set; }
    }
}
