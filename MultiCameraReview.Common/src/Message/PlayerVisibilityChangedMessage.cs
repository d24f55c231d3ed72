/*
 * Message carrying a visibility flag, set at construction and still publicly settable.
 */
namespace MultiCameraReview.Common.Message
{
    public class PlayerVisibilityChangedMessage
    {
        public PlayerVisibilityChangedMessage(bool isVisible)
        {
            IsVisible = isVisible;
        }

        public bool IsVisible { get; set; }
    }
}
