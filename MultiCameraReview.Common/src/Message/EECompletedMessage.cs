/*
 * Messenger payload reporting whether the operation succeeded, through an IsSuccessful flag that
 * cannot change after construction.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Message box for messenger transferring
    /// </summary>
    public class EECompletedMessage : MessageBase
    {
        public EECompletedMessage(bool isSuccessful)
        {
            IsSuccessful = isSuccessful;
        }

        public bool IsSuccessful { get; private set; }
    }
}
