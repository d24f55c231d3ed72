/*
 * Messenger payload carrying one StepUpNext flag that is fixed when the message is constructed.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class ConfiguratingSessionMessage : MessageBase
    {
        public ConfiguratingSessionMessage(bool stepUpNext)
        {
            StepUpNext = stepUpNext;
        }

        public bool StepUpNext { get; private set; }
    }
}
