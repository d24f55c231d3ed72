/*
 * Empty messenger message; StoryBoardProviderBase.Move sends it before it starts reordering a
 * clip.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class CloseGrowingClipMessage : MessageBase
    {
    }
}
