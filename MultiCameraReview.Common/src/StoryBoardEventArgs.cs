/*
 * Event data that carries a single storyboard, set once by the constructor and read-only
 * afterwards.
 */
using System;

namespace MultiCameraReview.Common
{
    public class StoryBoardEventArgs : EventArgs
    {
        public StoryBoard StoryBoard
        {
            get;
            private set;
        }

        public StoryBoardEventArgs(StoryBoard storyBoard)
        {
            StoryBoard = storyBoard;
        }
    }
}
