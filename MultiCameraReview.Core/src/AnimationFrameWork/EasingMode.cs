/*
 * Three easing shapes: ease out, ease in, or both ends.
 */
namespace MultiCameraReview.Core.AnimationFrameWork
{
    public enum EasingMode
    {
        EaseOut, EaseIn, EaseInOut
    }
}
