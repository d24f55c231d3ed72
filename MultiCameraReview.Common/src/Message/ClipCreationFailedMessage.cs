using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Sent by CreateClips when a growing clip could not be created on a known server. The
    /// parameterless constructor leaves the storyboard null.
    /// </summary>
    public class ClipCreationFailedMessage : MessageBase
    {
        /// <summary>
        /// Gets or sets the associated storyboard.
        /// </summary>
        /// <value>The associated storyboard.</value>
        public StoryBoard AssociatedStoryBoard { get; set; }

        public ClipCreationFailedMessage()
        {
        }

        public ClipCreationFailedMessage(StoryBoard storyBoard)
        {
            AssociatedStoryBoard = storyBoard;
        }
    }
}
