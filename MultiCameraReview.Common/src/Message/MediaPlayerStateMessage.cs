/*
 * Message carrying a play flag, given at construction and settable afterwards.
 */
namespace MultiCameraReview.Common.Message
{
    public class MediaPlayerStateMessage
    {
        public MediaPlayerStateMessage(bool bPlay)
        {
            IsPlay = bPlay;
        }

        public bool IsPlay { get; set; }
    }
}
