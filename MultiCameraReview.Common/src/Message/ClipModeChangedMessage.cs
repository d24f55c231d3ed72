/*
 * Messenger payload reporting whether clip mode is on; the flag is fixed when the message is
 * built.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class ClipModeChangedMessage : MessageBase
    {
        public ClipModeChangedMessage(bool isInClipMode)
        {
            IsInClipMode = isInClipMode;
        }

        public bool IsInClipMode { get; private set; }
    }
}
