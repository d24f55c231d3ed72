using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// For notify busy icon display
    /// </summary>
    public class BusyNotifyMessage : MessageBase
    {
        /// <summary>
        /// Carries the text shown with the busy icon.
        /// </summary>
        public BusyNotifyMessage(string content)
        {
            Content = content;
        }

        public string Content { get; private set; }
    }
}
