/*
 * Flips between front and back content by animating a 3D model's rotation inside a viewport. When
 * the template is applied, which Loaded also forces, the named template parts are looked up and
 * cached. A change to FrontVisible starts a turn to 0 or ±180 degrees about the axis picked by
 * RotationAxis. During the turn the model is pushed back along Z, and CompletedAnimation is raised
 * when the turn ends. The front element's size drives the clipped layout canvas and a viewport
 * twice as large, centred on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Lib.Base;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_Layout_PART, Type = typeof(Canvas))]
    [TemplatePart(Name = TP_Viewport_PART, Type = typeof(Viewport3D))]
    [TemplatePart(Name = TP_ModelScale_PART, Type = typeof(ScaleTransform3D))]
    [TemplatePart(Name = TP_ModelAxisAngle_PART, Type = typeof(AxisAngleRotation3D))]
    [TemplatePart(Name = TP_ModelTranslation_PART, Type = typeof(TranslateTransform3D))]
    [TemplatePart(Name = TP_FrontVisual_PART, Type = typeof(Viewport2DVisual3D))]
    [TemplatePart(Name = TP_BackVisual_PART, Type = typeof(Viewport2DVisual3D))]
    public class FlipRotation : Flip
    {
        #region Constructors

        /// <summary>
        /// Metadata overrides attach this class's callbacks to the inherited properties;
        /// RotationAxis keeps Horizontal as its default.
        /// </summary>
        static FlipRotation()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FlipRotation), new FrameworkPropertyMetadata(typeof(FlipRotation)));
            RotationAxisProperty.OverrideMetadata(typeof(FlipRotation), new FrameworkPropertyMetadata(Orientation.Horizontal, OnRotationAxisCallback));
            FrontProperty.OverrideMetadata(typeof(FlipRotation), new FrameworkPropertyMetadata(OnFrontCallback));
            FrontVisibleProperty.OverrideMetadata(typeof(FlipRotation), new FrameworkPropertyMetadata(OnFrontVisibleCallback));
        }

        public FlipRotation()
        {
            // Applying the template on Loaded ensures the parts are found and cached before the
            // first flip can run.
            Loaded += (d, e) => ApplyTemplate();
        }
        #endregion

        #region Constants

        /// <summary>
        /// These names must match the x:Name values of the parts in the control template.
        /// </summary>
        private const string TP_Layout_PART = "Layout";
        private const string TP_Viewport_PART = "Viewport";
        private const string TP_ModelScale_PART = "ModelScale";
        private const string TP_ModelAxisAngle_PART = "ModelAxisAngle";
        private const string TP_ModelTranslation_PART = "ModelTranslation";
        private const string TP_FrontVisual_PART = "FrontVisual";
        private const string TP_BackVisual_PART = "BackVisual";

        #endregion

        #region Properties

        /// <summary>
        /// Each cached part is looked up only while it is still null, so the first template's parts
        /// stay cached.
        /// </summary>
        private Canvas Layout
        {
            get;
            set;
        }

        private Viewport3D Viewport
        {
            get;
            set;
        }

        private AxisAngleRotation3D ModelAxisAngle
        {
            get;
            set;
        }
        private ScaleTransform3D ModelScale
        {
            get;
            set;
        }

        private TranslateTransform3D ModelTranslation
        {
            get;
            set;
        }

        private Viewport2DVisual3D FrontVisual
        {
            get;
            set;
        }

        private Viewport2DVisual3D BackVisual
        {
            get;
            set;
        }

        #endregion

        #region Call Back
        /// <summary>
        /// Before the template is applied ModelAxisAngle is null and the change is skipped here;
        /// SetModelAxisAngle later reads RotationAxis directly. Horizontal maps to the X axis and
        /// Vertical to the Y axis.
        /// </summary>
        private void OnRotationAxisCallback(object newValue)
        {
            if (ModelAxisAngle != null)
            {
                ModelAxisAngle.Axis = ((Orientation)newValue) == Orientation.Horizontal ? AxisX : AxisY;
            }
        }

        private static void OnRotationAxisCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flip = (FlipRotation)d;
            flip.OnRotationAxisCallback(e.NewValue);
        }

        /// <summary>
        /// Sizing follows the front element: first its actual size once it has loaded, then the new
        /// size on each SizeChanged. A null value or one that is not a FrameworkElement is ignored.
        /// </summary>
        private void OnFrontCallback(object newValue)
        {
            var element = newValue as FrameworkElement;
            if (element == null) return;
            element.Loaded += (s, e) =>
            {
                SetWidthAndHeight(element.ActualWidth, element.ActualHeight);
            };
            element.SizeChanged += (s, e) =>
            {
                SetWidthAndHeight(e.NewSize.Width, e.NewSize.Height);
            };
        }

        private static void OnFrontCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flip = (FlipRotation)d;
            flip.OnFrontCallback(e.NewValue);
        }

        /// <summary>
        /// True targets 0 degrees (front shown) and false targets ±180. Up and Left give the
        /// negative sign, Down and Right the positive one. For example, Horizontal with Down and
        /// FrontVisible false animates to 180. A direction that does not match the axis, such as
        /// Left on a horizontal axis, starts no animation.
        /// </summary>
        private void OnFrontVisibleCallback(object newValue)
        {
            var newValueB = newValue.ToBoolean();
            if (RotationAxis == Orientation.Horizontal)
            {
                if (RotationDirection == Primitives.RotationDirection.Up)
                {
                    StartRotationAnimation(newValueB ? 0 : -180);
                }
                else if (RotationDirection == Primitives.RotationDirection.Down)
                {
                    StartRotationAnimation(newValueB ? 0 : 180);
                }
            }
            else
            {
                if (RotationDirection == Primitives.RotationDirection.Left)
                {
                    StartRotationAnimation(newValueB ? 0 : -180);
                }
                else if (RotationDirection == Primitives.RotationDirection.Right)
                {
                    StartRotationAnimation(newValueB ? 0 : 180);
                }
            }
        }

        private static void OnFrontVisibleCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flip = (FlipRotation)d;
            flip.OnFrontVisibleCallback(e.NewValue);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each Set step only fills a part that is still null, so re-applying the template keeps
        /// the parts already cached.
        /// </summary>
        public override void OnApplyTemplate()
        {
            SetLayout();
            SetViewport3D();
            SetModelScale();
            SetModelAxisAngle();
            SetModelTranslation();
            SetVisual();
            base.OnApplyTemplate();
        }

        private void SetLayout()
        {
            if (Layout == null)
                Layout = (Canvas)Template.FindName(TP_Layout_PART, this);
        }

        private void SetViewport3D()
        {
            if (Viewport == null)
            {
                Viewport = (Viewport3D)Template.FindName(TP_Viewport_PART, this);
                // Keeps the model's height-to-width ratio equal to the viewport's: a 400×200
                // viewport gives ScaleY 0.5. A zero width is skipped to avoid dividing by zero.
                Viewport.SizeChanged += (s, e) =>
                {
                    if (ModelScale != null)
                    {
                        if (e.NewSize.Width > 0)
                        {
                            this.ModelScale.ScaleY = e.NewSize.Height / e.NewSize.Width;
                        }
                    }
                };
            }
        }

        private void SetModelScale()
        {
            if (ModelScale == null)
                ModelScale = (ScaleTransform3D)Template.FindName(TP_ModelScale_PART, this);
        }

        private void SetModelAxisAngle()
        {
            if (ModelAxisAngle == null)
            {
                ModelAxisAngle = (AxisAngleRotation3D)Template.FindName(TP_ModelAxisAngle_PART, this);
                // The axis is set here because axis changes made before the template was applied
                // were skipped by the callback.
                ModelAxisAngle.Axis = RotationAxis == Orientation.Horizontal ? AxisX : AxisY;
            }
        }

        private void SetModelTranslation()
        {
            if (ModelTranslation == null)
                ModelTranslation = (TranslateTransform3D)Template.FindName(TP_ModelTranslation_PART, this);
        }

        private void SetVisual()
        {
            if (FrontVisual == null)
                FrontVisual = (Viewport2DVisual3D)Template.FindName(TP_FrontVisual_PART, this);

            if (BackVisual == null)
                BackVisual = (Viewport2DVisual3D)Template.FindName(TP_BackVisual_PART, this);
        }

        /// <summary>
        /// The viewport is made twice the front's size and shifted up and left by half the extra,
        /// so its centre matches the canvas centre. The canvas clip then hides whatever the turning
        /// model draws outside the front's bounds. Example: 200×100 gives a 400×200 viewport, left
        /// = (400−200)/2 = 100 and top = 50, placed at (−100, −50). A zero width is skipped.
        /// </summary>
        private void SetWidthAndHeight(double width, double height)
        {
            if (Viewport != null && Layout != null && width > 0)
            {
                Layout.Width = width;
                Layout.Height = height;

                Viewport.Width = width * 2;
                Viewport.Height = height * 2;

                var left = (Viewport.Width - width) / 2;
                var top = (Viewport.Height - height) / 2;

                Layout.Clip = new RectangleGeometry(new Rect(0, 0, width, height));

                Canvas.SetLeft(Viewport, -left);
                Canvas.SetTop(Viewport, -top);
            }
        }

        /// <summary>
        /// If either the angle or the translation part is missing, nothing animates and no event is
        /// raised.
        /// </summary>
        private void StartRotationAnimation(double newAngle)
        {
            if (ModelAxisAngle == null || ModelTranslation == null) return;
            // The animation runs from the current angle to newAngle over RotationTime seconds,
            // with SpeedRatio applied to this clock.
            var animation = new DoubleAnimation(newAngle, new Duration(TimeSpan.FromSeconds(RotationTime)));
            animation.Completed += RotationAnimation_Completed;
            animation.SpeedRatio = SpeedRatio;
            ModelAxisAngle.BeginAnimation(AxisAngleRotation3D.AngleProperty, animation);

            // OffsetZ eases to −0.5 at half of RotationTime and back to 0 at the end, moving the
            // model away from the camera mid-turn.
            var animationDoubleKeyFrames = new DoubleAnimationUsingKeyFrames();
            animationDoubleKeyFrames.KeyFrames.Add(new EasingDoubleKeyFrame(-0.5, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(RotationTime / 2)),
                                                                     new SineEase()));
            animationDoubleKeyFrames.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(RotationTime)),
                                                                     new SineEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseIn }));

            ModelTranslation.BeginAnimation(TranslateTransform3D.OffsetZProperty, animationDoubleKeyFrames);
        }

        /// <summary>
        /// Runs when the angle animation finishes, then raises CompletedAnimation directly on this
        /// control.
        /// </summary>
        private void RotationAnimation_Completed(object sender, EventArgs e)
        {
            ((AnimationClock)sender).Completed -= RotationAnimation_Completed;
            this.RaiseEvent(new RoutedEventArgs(CompletedAnimationEvent, this));
        }

        #endregion
    }
}
