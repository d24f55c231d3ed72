/*
 * Event data carrying a storyboard and a clip's GUID string, stored as public fields by the
 * constructor.
 */
using System;
using MultiCameraReview.Common;

namespace MultiCameraReview.Common
{
    public class ClipInfoEventArgs :EventArgs
    {
        public StoryBoard storyBoard;
        public string clipGuid;
        public ClipInfoEventArgs(StoryBoard _storyBoard, string _clipGuid)
        {
            storyBoard = _storyBoard;
            clipGuid = _clipGuid;
        }
    }
}
