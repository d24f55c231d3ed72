/*
 * Two directions, In and Out, that an animation can run in.
 */
namespace MultiCameraReview.Core.AnimationFrameWork
{
    public enum AnimationDirection
    {
		In,
        Out
    }
}
