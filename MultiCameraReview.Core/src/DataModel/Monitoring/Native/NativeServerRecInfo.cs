namespace MultiCameraReview.DataModel.Monitoring.Native
{
    /// <summary>
    /// The recorders of one server.
    /// </summary>
    public class NativeServerRecInfo
    {
        public uint XtServerSerialNumber { get; set; }

        public NativeRecInfo[] RecInfo { get; set; }
    }
}
