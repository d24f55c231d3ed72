namespace MultiCameraReview.DataModel.Monitoring.Native
{
    /// <summary>
    /// The past (block loading) process of one server.
    /// </summary>
    public class NativePastProcessInfo
    {
        public bool GetBlockLoopStarted { get; set; }

        public bool KeepPasLoopStarted { get; set; }

        public uint BlockLoopExecutionCounter { get; set; }

        public NativeProcessInfo NativeProcessInfo { get; set; }
    }
}
