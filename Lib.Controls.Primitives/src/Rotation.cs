/*
 * Base control that holds the shared settings for rotating controls. It provides the unit X and Y
 * axes, dependency properties for render scale, rotation axis, duration, speed ratio and
 * direction, and a direct routed CompletedAnimation event. None of these properties has a change
 * callback here, so a derived type that must react overrides their metadata.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace Lib.Controls.Primitives
{
    public class Rotation : Control
    {
        #region Constants

        /// <summary>
        /// Unit vectors a derived control picks from RotationAxis as the axis of its 3D rotation.
        /// </summary>
        protected static readonly Vector3D AxisX = new Vector3D(1, 0, 0);
        protected static readonly Vector3D AxisY = new Vector3D(0, 1, 0);

        #endregion

        #region Publics

        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public static readonly DependencyProperty RenderAtScaleProperty =
            DependencyProperty.Register("RenderAtScale", typeof(double), typeof(Rotation), new PropertyMetadata(1d));
        public double RenderAtScale
        {
            get { return (double)GetValue(RenderAtScaleProperty); }
            set { SetValue(RenderAtScaleProperty, value); }
        }

        public static readonly DependencyProperty RotationAxisProperty =
            DependencyProperty.Register("RotationAxis", typeof(Orientation), typeof(Rotation), new PropertyMetadata(Orientation.Horizontal));
        public Orientation RotationAxis
        {
            get { return (Orientation)GetValue(RotationAxisProperty); }
            set { SetValue(RotationAxisProperty, value); }
        }

        /// <summary>
        /// Length of one turn in seconds, 0.5 by default; FlipRotation also uses half of it as the
        /// midpoint of the depth key frames.
        /// </summary>
        public static readonly DependencyProperty RotationTimeProperty =
            DependencyProperty.Register("RotationTime", typeof(double), typeof(Rotation), new PropertyMetadata(0.5));
        public double RotationTime
        {
            get { return (double)GetValue(RotationTimeProperty); }
            set { SetValue(RotationTimeProperty, value); }
        }

        /// <summary>
        /// Multiplies playback speed, 1 by default: a value of 2 plays a 0.5-second turn in 0.25
        /// seconds.
        /// </summary>
        public static readonly DependencyProperty SpeedRatioProperty =
          DependencyProperty.Register("SpeedRatio", typeof(double), typeof(Rotation), new PropertyMetadata(1d));
        public double SpeedRatio
        {
            get { return (double)GetValue(SpeedRatioProperty); }
            set { SetValue(SpeedRatioProperty, value); }
        }

        /// <summary>
        /// Defaults to Up. FlipRotation acts only on Up and Down for a horizontal axis, and on Left
        /// and Right for a vertical one.
        /// </summary>
        public static readonly DependencyProperty RotationDirectionProperty =
            DependencyProperty.Register("RotationDirection", typeof(RotationDirection), typeof(Rotation), new PropertyMetadata(RotationDirection.Up));

        public RotationDirection RotationDirection
        {
            get { return (RotationDirection)GetValue(RotationDirectionProperty); }
            set { SetValue(RotationDirectionProperty, value); }
        }
        #endregion

        #region Events

        /// <summary>
        /// Direct routing calls only the handlers on the element that raises the event; nothing
        /// bubbles to parents.
        /// </summary>
        public static readonly RoutedEvent CompletedAnimationEvent =
            EventManager.RegisterRoutedEvent("CompletedAnimation", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(CubeRotation));

        public event RoutedEventHandler CompletedAnimation
        {
            add { AddHandler(CompletedAnimationEvent, value); }
            remove { RemoveHandler(CompletedAnimationEvent, value); }
        }
        #endregion
    }
}
