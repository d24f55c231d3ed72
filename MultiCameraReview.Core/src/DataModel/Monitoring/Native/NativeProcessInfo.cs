using QUAVOVEX_CAMERCALIBMANAGERLib;

namespace MultiCameraReview.DataModel.Monitoring.Native
{
    /// <summary>
    /// Status of a data-access process of one server, as the native data access reports it.
    /// </summary>
    public class NativeProcessInfo
    {
        public ANL_PROCESSSTATUS ProcessStatus { get; set; }

        public uint XtServerSerialNumber { get; set; }
    }
}
