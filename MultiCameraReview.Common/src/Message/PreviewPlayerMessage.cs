using MultiCameraReview.Core.MediaToolKit.LayerManager;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Plain class without MessageBase, so it carries no sender or target; it pairs a recorder with
    /// whether its preview player should be enabled.
    /// </summary>
    public class PreviewPlayerMessage
    {
        /// <summary>
        /// Recorder info
        /// </summary>
        public RecorderInfo RecorderInfo { set; get; }

        /// <summary>
        /// Preview Player Enabled
        /// </summary>
        public bool PreviewPlayerEnabled { set; get; }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="recorderInfo"></param>
        /// <param name="previewPlayerEnabled"></param>
        public PreviewPlayerMessage(RecorderInfo recorderInfo,bool previewPlayerEnabled)
        {
            RecorderInfo = recorderInfo;
            PreviewPlayerEnabled = previewPlayerEnabled;
        }
    }
}
