using Lib.Common.Time;
using MultiCameraReview.Core.MediaToolKit.LayerManager;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Asks a view to show a recorder; clip creation is off unless requested.
    /// </summary>
    public class ViewRecorderMessage
    {
        /// <summary>
        /// Recorderinfo
        /// </summary>
        public RecorderInfo RecorderInfo { set; get; }

        /// <summary>
        /// Currenttimecode
        /// </summary>
        public TimeCode CurrentTimeCode { set; get; }

        /// <summary>
        ///  Can create Clip
        /// </summary>
        public bool CanCreateClip { set; get; }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="recorderInfo"></param>
        public ViewRecorderMessage(RecorderInfo recorderInfo, bool canCreateClip = false)
        {
            // This overload leaves CurrentTimeCode unset, so receivers must handle the default
            // value.
            RecorderInfo = recorderInfo;
            CanCreateClip = canCreateClip;
        }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="recorderInfo"></param>
        /// <param name="currentTimeCode"></param>
        /// <param name="canCreateClip"></param>
        public ViewRecorderMessage(RecorderInfo recorderInfo, TimeCode currentTimeCode, bool canCreateClip = false)
        {
            // Use this overload when the view should open at a specific time code.
            RecorderInfo = recorderInfo;
            CurrentTimeCode = currentTimeCode;
            CanCreateClip = canCreateClip;
        }
    }
}
