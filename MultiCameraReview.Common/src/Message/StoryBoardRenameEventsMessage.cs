/*
 * MvvmLight message carrying one StoryBoard. Its property has a public setter, so a receiver can
 * replace it.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class StoryBoardRenameEventsMessage : MessageBase
    {
        public StoryBoardRenameEventsMessage(StoryBoard storyBoardEntity)
        {
            StoryBoard = storyBoardEntity;
        }

        public StoryBoard StoryBoard { get; set; }
    }
}
