using Lib.Common.Time;

namespace MultiCameraReview.DataModel.Monitoring
{
    /// <summary>
    /// Live state of one recorder of a server, for the monitoring view.
    /// </summary>
    public class RecorderMonitoringInfo
    {
        public uint XtServerSerialNumber { get; set; }

        public string ServerName { get; set; }

        public int RecorderIndex { get; set; }

        public string RecorderName { get; set; }

        public TimeCode LivePosition { get; set; }

        public TimeCode LivePositionStart { get; set; }

        public TimeCode FramePosition { get; set; }

        public uint MissedLiveFrameCounter { get; set; }
    }
}
