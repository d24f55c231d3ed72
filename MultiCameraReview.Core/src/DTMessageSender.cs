using System.Runtime.InteropServices;

namespace MultiCameraReview.Core
{
    /// <summary>
    /// Native sender of the diagnostic messages (DT_*): every log entry goes to the diagnostic tool.
    /// </summary>
    public static class DTMessageSender
    {
        [DllImport("DTMessageSender", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DT_SendLogInfo(ref DT_LOGINFO_MESSAGE logInfo);
    }
}
