// Stand-in for the camera calibration manager COM type library (QUAVOVEX_CAMERCALIBMANAGERLib): only the
// process status that the data-access monitoring reads from native memory (NativeProcessInfo).
namespace QUAVOVEX_CAMERCALIBMANAGERLib
{
    public enum ANL_PROCESSSTATUS
    {
        ANL_PROCESSSTATUS_RUNNING = 0,
        ANL_PROCESSSTATUS_EXITED = 1
    }
}
