namespace MultiCameraReview.DataModel.Monitoring
{
    public class PastProcessMonitoringInfo
    {
        public bool GetBlockLoopStarted { get; set; }

        public bool KeepPastLoopStarted { get; set; }

        public uint BlockLoopExecutionCounter { get; set; }

        public ProcessInfo ProcessInfo { get; set; }
    }
}
