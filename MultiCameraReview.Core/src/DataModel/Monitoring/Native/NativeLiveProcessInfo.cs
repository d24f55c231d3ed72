namespace MultiCameraReview.DataModel.Monitoring.Native
{
    /// <summary>
    /// The live process of one server; LastLiveTime is its last keep-alive (ticks).
    /// </summary>
    public class NativeLiveProcessInfo
    {
        public long LastLiveTime { get; set; }

        public NativeProcessInfo NativeProcessInfo { get; set; }
    }
}
