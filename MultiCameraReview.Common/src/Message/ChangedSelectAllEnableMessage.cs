/*
 * Message carrying one IsInCLipMode flag, set in the constructor and read-only afterwards.
 */
namespace MultiCameraReview.Common.Message
{
    public class ChangedSelectAllEnableMessage
    {
		public ChangedSelectAllEnableMessage(bool isInCLipMode)
        {
            IsInCLipMode = isInCLipMode;
        }

        public bool IsInCLipMode { get; private set; }
    }
}
