/*
 * Messenger payload wrapping one ClipInfo, passed in through the constructor and replaceable later
 * through its public setter.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class ClipInfoRenameEventsMessage : MessageBase
    {
		public ClipInfoRenameEventsMessage(ClipInfo storyBoardEntity)
        {
            this.ClipInfo = storyBoardEntity;
        }

        public ClipInfo ClipInfo { get; set; }
    }
}
