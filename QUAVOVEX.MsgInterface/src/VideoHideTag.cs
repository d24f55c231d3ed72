/*
 * Holds one flag telling whether video is hidden for a tag.
 */
namespace QUAVOVEX.MsgInterface
{
    public class VideoHideTag
    {
        public VideoHideTag(bool isHide)
        {
            IsHide = isHide;
        }

        public bool IsHide { get; private set; }
    }
}
