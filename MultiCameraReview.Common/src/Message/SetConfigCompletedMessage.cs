/*
 * MvvmLight message reporting through IsSuccessful whether a configuration step succeeded; the
 * value is fixed at construction.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Set config completed Message
    /// </summary>
    public class SetConfigCompletedMessage : MessageBase
    {
        public SetConfigCompletedMessage(bool isSuccessful)
        {
            IsSuccessful = isSuccessful;
        }

        public bool IsSuccessful { get; private set; }
    }
}
