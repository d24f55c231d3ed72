/*
 * Two-sided flip control: Front and Back elements sit in the template's Layout grid, and
 * FrontVisible chooses which one shows. When IsEnabled3DAnimation is set and both sides exist, a
 * change of FrontVisible copies the sides into the Flip panel and waits for Flip's
 * CompletedAnimation to settle the final visibility. The copies are live VisualBrush rectangles
 * under the overlay canvas, or bitmap screenshots with the real elements hidden. Otherwise
 * visibility is switched at once. Both paths end by raising this control's CompletedAnimation
 * event, and sides set before the template is applied are added to Layout in OnApplyTemplate.
 */
namespace Lib.Controls.Primitives
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using Lib.Base;

    /// <summary>
    /// The template must supply these named parts; SetFlip subscribes to the Flip part without a
    /// null check, so applying a template that lacks it fails.
    /// </summary>
    [TemplatePart(Name = TP_Layout_PART, Type = typeof(Grid))]
    [TemplatePart(Name = TP_Flip_PART, Type = typeof(FlipPanel))]
    [TemplatePart(Name = TP_OverlayRect_PART, Type = typeof(Canvas))]
    public class ReversalControl : Control
    {
        private const string TP_Layout_PART = "Layout";
        private const string TP_Flip_PART = "Flip";
        private const string TP_OverlayRect_PART = "OverlayRect";

        public static readonly DependencyProperty FrontProperty =
            DependencyProperty.Register("Front", typeof(FrameworkElement), typeof(ReversalControl), new PropertyMetadata(null, OnFrontCallback));

        private void OnFrontCallback(object newValue)
        {
            // Hidden rather than Collapsed keeps the inactive side in layout while it is
            // invisible.
            Visibility visibility = FrontVisible ? Visibility.Visible : Visibility.Hidden;
            if (newValue is FrameworkElement element)
            {
                AddLayoutElement(element, visibility);
            }
        }

        private static void OnFrontCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReversalControl control = (ReversalControl)d;
            // The replaced element leaves Layout before the new one is added; before the template
            // is applied Layout is null, and nothing is added until SetLayout runs.
            if (e.OldValue is FrameworkElement oldElement)
            {
                control.Layout?.Children.Remove(oldElement);
            }
            control.OnFrontCallback(e.NewValue);
        }

        public FrameworkElement Front
        {
            get => (FrameworkElement)GetValue(FrontProperty);
            set => SetValue(FrontProperty, value);
        }

        public static readonly DependencyProperty BackProperty =
            DependencyProperty.Register("Back", typeof(FrameworkElement), typeof(ReversalControl), new PropertyMetadata(null, OnBackCallback));

        private void OnBackCallback(object newValue)
        {
            // The reverse of Front: Back shows only while FrontVisible is false.
            Visibility visibility = FrontVisible ? Visibility.Hidden : Visibility.Visible;
            if (newValue is FrameworkElement element)
            {
                AddLayoutElement(element, visibility);
            }
        }

        private static void OnBackCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReversalControl control = (ReversalControl)d;
            if (e.OldValue is FrameworkElement oldElement)
            {
                control.Layout?.Children.Remove(oldElement);
            }
            control.OnBackCallback(e.NewValue);
        }

        public FrameworkElement Back
        {
            get => (FrameworkElement)GetValue(BackProperty);
            set => SetValue(BackProperty, value);
        }

        public static readonly DependencyProperty FrontVisibleProperty =
            DependencyProperty.Register("FrontVisible", typeof(bool), typeof(ReversalControl), new PropertyMetadata(true, OnFrontVisibleCallback));

        private void OnFrontVisibleCallback(object newValue)
        {
            // Before the template is applied there is nothing to switch; SetLayout later gives
            // both sides the visibility matching the current FrontVisible.
            if (Layout == null)
            {
                return;
            }

            bool boolValue = newValue.ToBoolean();

            if (boolValue)
            {
                // The animated path needs both sides; with one missing the switch is immediate.
                if (IsEnabled3DAnimation && Front != null && Back != null)
                {
                    // Both sides are made visible first so they can be rendered into the copies
                    // handed to Flip.
                    Flip.Visibility = Visibility.Visible;
                    Front.Visibility = Visibility.Visible;
                    Back.Visibility = Visibility.Visible;
                    // With the overlay, VisualBrush rectangles mirror the live sides, which stay
                    // visible under OverlayRect. Without it, static screenshots are taken and the
                    // real sides are hidden so only Flip's copies show.
                    if (IsEnabledOverlay)
                    {
                        Flip.Front = CreateElementVisual(Front);
                        Flip.Back = CreateElementVisual(Back);
                        OverlayRect.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Flip.Front = CreateElementScreenshot(Front);
                        Flip.Back = CreateElementScreenshot(Back);
                        Front.Visibility = Visibility.Hidden;
                        Back.Visibility = Visibility.Hidden;
                    }
                    // The final visibility is not set here; Flip_CompletedAnimation applies it
                    // when Flip reports completion.
                    Flip.FrontVisible = true;
                }
                else
                {
                    if (Front != null)
                    {
                        Front.Visibility = Visibility.Visible;
                    }
                    if (Back != null)
                    {
                        Back.Visibility = Visibility.Hidden;
                    }
                    // Without animation the event fires immediately, so listeners are told of both
                    // paths.
                    this.RaiseEvent(new RoutedEventArgs(CompletedAnimationEvent, this));
                }
            }
            else
            {
                // Mirror of the branch above, with the Back side as the target.
                if (IsEnabled3DAnimation && Front != null && Back != null)
                {
                    Flip.Visibility = Visibility.Visible;
                    Front.Visibility = Visibility.Visible;
                    Back.Visibility = Visibility.Visible;
                    if (IsEnabledOverlay)
                    {
                        Flip.Front = CreateElementVisual(Front);
                        Flip.Back = CreateElementVisual(Back);
                        OverlayRect.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Flip.Front = CreateElementScreenshot(Front);
                        Flip.Back = CreateElementScreenshot(Back);
                        Front.Visibility = Visibility.Hidden;
                        Back.Visibility = Visibility.Hidden;
                    }
                    Flip.FrontVisible = false;
                }
                else
                {
                    if (Front != null)
                    {
                        Front.Visibility = Visibility.Hidden;
                    }
                    if (Back != null)
                    {
                        Back.Visibility = Visibility.Visible;
                    }
                    this.RaiseEvent(new RoutedEventArgs(CompletedAnimationEvent, this));
                }
            }
        }

        private static void OnFrontVisibleCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ReversalControl)d).OnFrontVisibleCallback(e.NewValue);
        }

        public bool FrontVisible
        {
            get => (bool)GetValue(FrontVisibleProperty);
            set => SetValue(FrontVisibleProperty, value);
        }

        public static readonly DependencyProperty OverlayFillProperty =
            DependencyProperty.Register("OverlayFill", typeof(Brush), typeof(ReversalControl), new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        public Brush OverlayFill
        {
            get => (Brush)GetValue(OverlayFillProperty);
            set => SetValue(OverlayFillProperty, value);
        }

        public static readonly DependencyProperty IsEnabledOverlayProperty =
            DependencyProperty.Register("IsEnabledOverlay", typeof(bool), typeof(ReversalControl), new PropertyMetadata(false));

        public bool IsEnabledOverlay
        {
            get => (bool)GetValue(IsEnabledOverlayProperty);
            set => SetValue(IsEnabledOverlayProperty, value);
        }

        /// <summary>
        /// Default true, so flips animate unless this is turned off or one side is missing.
        /// </summary>
        public static readonly DependencyProperty IsEnabled3DAnimationProperty =
            DependencyProperty.Register("IsEnabled3DAnimation", typeof(bool), typeof(ReversalControl), new PropertyMetadata(true));

        public bool IsEnabled3DAnimation
        {
            get => (bool)GetValue(IsEnabled3DAnimationProperty);
            set => SetValue(IsEnabled3DAnimationProperty, value);
        }

        public static readonly DependencyProperty SpinTimeProperty =
            DependencyProperty.Register("SpinTime", typeof(double), typeof(ReversalControl), new PropertyMetadata(0.5));

        public double SpinTime
        {
            // The accessors read and write this class's SpinTimeProperty.
            get => (double)GetValue(SpinTimeProperty);
            set => SetValue(SpinTimeProperty, value);
        }

        public static readonly DependencyProperty SpinAxisProperty =
            DependencyProperty.Register("SpinAxis", typeof(Orientation), typeof(ReversalControl), new PropertyMetadata(Orientation.Horizontal));

        public Orientation SpinAxis
        {
            get => (Orientation)GetValue(SpinAxisProperty);
            set => SetValue(SpinAxisProperty, value);
        }

        public static readonly DependencyProperty RenderAtScaleProperty =
            DependencyProperty.Register("RenderAtScale", typeof(double), typeof(ReversalControl), new PropertyMetadata(1.0D));

        public double RenderAtScale
        {
            get => (double)GetValue(RenderAtScaleProperty);
            set => SetValue(RenderAtScaleProperty, value);
        }

        /// <summary>
        /// Direct routing: only handlers attached to this control itself receive the event; it does
        /// not bubble.
        /// </summary>
        public static readonly RoutedEvent CompletedAnimationEvent =
                EventManager.RegisterRoutedEvent("CompletedAnimation", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ReversalControl));

        public event RoutedEventHandler CompletedAnimation
        {
            add { this.AddHandler(CompletedAnimationEvent, value); }
            remove { this.RemoveHandler(CompletedAnimationEvent, value); }
        }

        static ReversalControl()
        {
            // Points the default style key at this type so the theme style for ReversalControl
            // supplies the template with the named parts.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ReversalControl), new FrameworkPropertyMetadata(typeof(ReversalControl)));
        }

        public ReversalControl()
        {
            // Applying the template on Loaded ensures Layout, Flip and OverlayRect are found and
            // the sides added, even if nothing else triggered template application.
            Loaded += new RoutedEventHandler((d, e) =>
            {
                this.ApplyTemplate();
            });
        }

        public override void OnApplyTemplate()
        {
            // Layout is resolved last; OnFrontVisibleCallback only checks Layout, so once it
            // proceeds Flip and OverlayRect are already set.
            SetFlip();
            SetOverlayRect();
            SetLayout();
            base.OnApplyTemplate();
        }

        private void SetFlip()
        {
            // The null guard keeps the completion handler from being attached more than once when
            // the template is applied again.
            if (Flip == null)
            {
                Flip = (FlipPanel)Template.FindName(TP_Flip_PART, this);
                Flip.CompletedAnimation += new RoutedEventHandler(Flip_CompletedAnimation);
            }
        }

        private void SetOverlayRect()
        {
            if (OverlayRect == null)
            {
                OverlayRect = (Canvas)Template.FindName(TP_OverlayRect_PART, this);
            }
        }

        private void Flip_CompletedAnimation(object sender,
                                             RoutedEventArgs e)
        {
            if (IsEnabledOverlay)
            {
                OverlayRect.Visibility = Visibility.Hidden;
            }
            Flip.Visibility = Visibility.Hidden;
            // FrontVisible is read at completion, so the sides end up matching its latest value
            // even if it changed during the flip.
            if (FrontVisible)
            {
                if (Front != null)
                {
                    Front.Visibility = Visibility.Visible;
                }
                if (Back != null)
                {
                    Back.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                if (Front != null)
                {
                    Front.Visibility = Visibility.Hidden;
                }
                if (Back != null)
                {
                    Back.Visibility = Visibility.Visible;
                }
            }
            // Raised after the sides settle, so handlers see the final visibility.
            this.RaiseEvent(new RoutedEventArgs(CompletedAnimationEvent, this));
        }

        private void SetLayout()
        {
            if (Layout == null)
            {
                // Sides assigned before the template existed are added now, with visibility chosen
                // from FrontVisible.
                Layout = (Grid)Template.FindName(TP_Layout_PART, this);

                if (Front != null)
                {
                    AddLayoutElement(Front, FrontVisible ? Visibility.Visible : Visibility.Hidden);
                }
                if (Back != null)
                {
                    AddLayoutElement(Back, FrontVisible ? Visibility.Hidden : Visibility.Visible);
                }
            }
        }

        /// <summary>
        /// The Contains check keeps an element from being added to Layout twice, which would throw
        /// because it already has that parent. A replaced Front or Back is removed by its callback.
        /// </summary>
        private void AddLayoutElement(FrameworkElement element, Visibility visibility)
        {
            if (Layout != null)
            {
                if (!(from item in Layout.Children.OfType<FrameworkElement>() select item).Contains(element))
                {
                    // Visibility is applied only when the element is newly added; an element
                    // already in Layout keeps its current state.
                    element.Visibility = visibility;
                    Layout.Children.Add(element);
                }
            }
        }

        private Image CreateElementScreenshot(Visual visual)
        {
            // The bitmap uses this control's size, not the element's, truncated to whole pixels at
            // 96 DPI (one pixel per device-independent unit); a 200.7 by 100.4 control gives a 200
            // by 100 image.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)RenderSize.Width, (int)RenderSize.Height, 96, 96, PixelFormats.Default);
            // The capture is a snapshot taken now; later changes to the element do not show in it.
            renderTargetBitmap.Render(visual);
            return new Image { Source = renderTargetBitmap };
        }

        private Rectangle CreateElementVisual(Visual visual)
        {
            // A VisualBrush repaints from the element, so this rectangle follows the element's
            // current appearance during the flip.
            return new Rectangle()
            {
                Width = RenderSize.Width,
                Height = RenderSize.Height,
                Fill = new VisualBrush(visual)
            };
        }

        /// <summary>
        /// Template parts, null until OnApplyTemplate finds them.
        /// </summary>
        private Grid Layout { get; set; }

        private FlipPanel Flip { get; set; }

        private Canvas OverlayRect { get; set; }
    }
}
