/*
 * Maps a normalized time to an eased progress value.
 */
namespace MultiCameraReview.Core.AnimationFrameWork
{
    public interface IEasingFunction
    {
        double Ease(double normalizedTime);
    }
}
