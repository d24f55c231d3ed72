using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Event To Edit Id Message
    /// </summary>
    public class StoryBoardETEMessage : MessageBase
    {
        /// <summary>
        /// Carries no data; receivers react to the message type only.
        /// </summary>
        public StoryBoardETEMessage()
        {
        }
    }
}
