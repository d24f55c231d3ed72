/*
 * Two slide edges, top and bottom, for sliding animations.
 */
namespace MultiCameraReview.Core.AnimationFrameWork
{
    public enum SlideMode
    {
        Top,Bottom
    }
}
