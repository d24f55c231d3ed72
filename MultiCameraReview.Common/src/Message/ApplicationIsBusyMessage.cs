/*
 * Messenger payload with a busy flag fixed at construction and a settable Tag. The playlist resync
 * sends true before its work and false after it.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class ApplicationIsBusyMessage : MessageBase
    {
        public ApplicationIsBusyMessage(bool applicationIsBusy)
        {
            ApplicationIsBusy = applicationIsBusy;
        }

        public bool ApplicationIsBusy { get; private set; }

        public string Tag { get; set; }
    }
}
