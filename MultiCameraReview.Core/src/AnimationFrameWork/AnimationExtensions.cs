using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MultiCameraReview.Core.AnimationFrameWork
{
    /// <summary>
    /// Fluent building of a storyboard (Create) and changing of its key frames (Update) on the
    /// default RenderTransform group: scale, skew, rotate, translate.
    /// </summary>
    public static class AnimationExtensions
    {
        private const string ScaleXPath = "(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)";
        private const string ScaleYPath = "(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)";

        public class AnimationContext
        {
            internal bool IsUpdate;
            internal FrameworkElement Target;
            internal DoubleAnimationUsingKeyFrames Last;

            public Storyboard Instance { get; internal set; }
        }

        private class EasingAdapter : System.Windows.Media.Animation.IEasingFunction
        {
            private readonly IEasingFunction _easing;

            public EasingAdapter(IEasingFunction easing)
            {
                _easing = easing;
            }

            public double Ease(double normalizedTime)
            {
                return _easing.Ease(normalizedTime);
            }
        }

        public static AnimationContext Create()
        {
            return new AnimationContext { Instance = new Storyboard() };
        }

        public static AnimationContext Update(Storyboard storyboard)
        {
            return new AnimationContext { Instance = storyboard, IsUpdate = true };
        }

        public static AnimationContext Animate(this AnimationContext context, FrameworkElement target)
        {
            context.Target = target;
            return context;
        }

        public static AnimationContext EnsureDefaultTransforms(this AnimationContext context)
        {
            var group = context.Target.RenderTransform as TransformGroup;
            if (group == null || group.Children.Count != 4 || !(group.Children[0] is ScaleTransform))
            {
                group = new TransformGroup();
                group.Children.Add(new ScaleTransform());
                group.Children.Add(new SkewTransform());
                group.Children.Add(new RotateTransform());
                group.Children.Add(new TranslateTransform());
                context.Target.RenderTransform = group;
            }
            return context;
        }

        public static AnimationContext ScaleX(this AnimationContext context, double time1, double value1, double time2, double value2)
        {
            return context.Animate(ScaleXPath, time1, value1, time2, value2);
        }

        public static AnimationContext ScaleY(this AnimationContext context, double time1, double value1, double time2, double value2)
        {
            return context.Animate(ScaleYPath, time1, value1, time2, value2);
        }

        /// <summary>
        /// Applies the easing to the key frames of the last animated property.
        /// </summary>
        public static AnimationContext Easings(this AnimationContext context, IEasingFunction easing)
        {
            if (easing != null && context.Last != null)
            {
                foreach (var frame in context.Last.KeyFrames.OfType<EasingDoubleKeyFrame>())
                {
                    frame.EasingFunction = new EasingAdapter(easing);
                }
            }
            return context;
        }

        public static AnimationContext AdjustSpeed(this AnimationContext context)
        {
            context.Instance.SpeedRatio = QUAVOVEXAnimation.AnimationSpeedRatio;
            return context;
        }

        private static AnimationContext Animate(this AnimationContext context, string path, double time1, double value1, double time2, double value2)
        {
            var animation = context.IsUpdate
                ? context.Instance.Children.OfType<DoubleAnimationUsingKeyFrames>().FirstOrDefault(
                    a => Storyboard.GetTarget(a) == context.Target && Storyboard.GetTargetProperty(a).Path == path)
                : null;
            if (animation == null)
            {
                animation = new DoubleAnimationUsingKeyFrames();
                Storyboard.SetTarget(animation, context.Target);
                Storyboard.SetTargetProperty(animation, new PropertyPath(path));
                context.Instance.Children.Add(animation);
            }
            animation.KeyFrames.Clear();
            animation.KeyFrames.Add(new EasingDoubleKeyFrame(value1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(time1))));
            animation.KeyFrames.Add(new EasingDoubleKeyFrame(value2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(time2))));
            context.Last = animation;
            return context;
        }
    }
}
