/*
 * Builds and updates a WPF storyboard that scales the target element evenly on both axes about its
 * center. It runs between MinScale and MaxScale, and GetValueDependingOnDirection swaps which end
 * is the start. CreateAnimationOverride sets up both scale tracks with zero passed where a
 * duration would go. UpdateAnimationOverride rewrites the same storyboard with a real duration and
 * the configured Easing. Both methods then call AdjustSpeed.
 */
using System.Windows;
using System.Windows.Media.Animation;
using MultiCameraReview.Core.Extentions;

namespace MultiCameraReview.Core.AnimationFrameWork.Animations
{
    public class ScaleAnimation : OrientedAnimation
    {
        public ScaleAnimation()
        {
            // The defaults give a range from 0.01 up to full size.
            this.MinScale = 0.01;
            this.MaxScale = 1;
        }

        public double MaxScale { get; set; }

        public double MinScale { get; set; }

        protected override Storyboard CreateAnimationOverride(FrameworkElement control, FrameworkElement target)
        {
            // The same call takes the limits in opposite orders for from and to, so the two values
            // always sit at opposite ends of the range.
            var fromScale = this.GetValueDependingOnDirection(this.MinScale, this.MaxScale);
            var toScale = this.GetValueDependingOnDirection(this.MaxScale, this.MinScale);

            // The center origin makes the element shrink toward its middle instead of toward its
            // top-left corner.
            target.RenderTransformOrigin = new Point(0.5, 0.5);

            return AnimationExtensions.Create().
                Animate(target).
                EnsureDefaultTransforms().
                ScaleX(0, fromScale, 0, toScale).
                ScaleY(0, fromScale, 0, toScale).
                AdjustSpeed().Instance;
        }

        protected override void UpdateAnimationOverride(FrameworkElement control, Storyboard storyboard, FrameworkElement target, params object[] args)
        {
            var fromScale = this.GetValueDependingOnDirection(this.MinScale, this.MaxScale);
            var toScale = this.GetValueDependingOnDirection(this.MaxScale, this.MinScale);
            // The duration comes from a fixed length of 100.
            var durationInSeconds = QUAVOVEXAnimation.GetDurationSecondsForLength(100);

            AnimationExtensions.Update(storyboard).
                Animate(target).
                EnsureDefaultTransforms().
                ScaleX(0, fromScale, durationInSeconds, toScale).
                Easings(this.Easing).
                ScaleY(0, fromScale, durationInSeconds, toScale).
                Easings(this.Easing).
                AdjustSpeed();
        }
    }
}
