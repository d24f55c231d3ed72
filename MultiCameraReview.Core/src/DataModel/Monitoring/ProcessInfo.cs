namespace MultiCameraReview.DataModel.Monitoring
{
    public class ProcessInfo
    {
        public ProcessStatus ProcessStatus { get; set; }

        public uint XtServerSerialNumber { get; set; }
    }
}
