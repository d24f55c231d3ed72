using System.Windows;
using System.Windows.Media.Animation;

namespace MultiCameraReview.Core.AnimationFrameWork
{
    /// <summary>
    /// Base of the animations: builds a storyboard for a target once, then updates it before each run.
    /// </summary>
    public abstract class QUAVOVEXAnimation
    {
        /// <summary>
        /// Pixels moved per second, and the speed ratio every storyboard gets in AdjustSpeed.
        /// </summary>
        private const double PixelsPerSecond = 500;
        public static double AnimationSpeedRatio = 1;

        public IEasingFunction Easing { get; set; }

        public static double GetDurationSecondsForLength(double length)
        {
            return length / PixelsPerSecond;
        }

        protected abstract Storyboard CreateAnimationOverride(FrameworkElement control, FrameworkElement target);

        protected abstract void UpdateAnimationOverride(FrameworkElement control, Storyboard storyboard, FrameworkElement target, params object[] args);
    }
}
