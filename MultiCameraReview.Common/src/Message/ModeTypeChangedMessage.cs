/*
 * Messenger payload announcing a new ModeType, stored read-only once the constructor has set it.
 */
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Core.Core;

namespace MultiCameraReview.Common.Message
{
    public class ModeTypeChangedMessage : MessageBase
    {
        /// <summary>
        /// The new mode data message
        /// </summary>
        public ModeType Mode { get; private set; }

        public ModeTypeChangedMessage(ModeType mode)
        {
            Mode = mode;
        }
    }
}
