namespace MultiCameraReview.DataModel.Monitoring.Native
{
    /// <summary>
    /// Live and play positions (fields) of one recorder.
    /// </summary>
    public class NativeRecInfo
    {
        public uint LivePositionField { get; set; }

        public uint LivePositionStartField { get; set; }

        public uint FramePositionField { get; set; }

        public uint MissedLiveFrameCounter { get; set; }
    }
}
