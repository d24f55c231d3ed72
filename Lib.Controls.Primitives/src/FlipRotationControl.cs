/*
 * Flips between two live elements by handing snapshots of them to an inner FlipRotation part,
 * which runs the 3D animation, while the real Front and Back sit in a Grid part. Front and Back
 * are added to the Grid whether they are set before or after the template is applied. When
 * FrontVisible changes, both faces are captured again and the inner control's FrontVisible is set,
 * which starts its turn. When the inner control reports that the turn has ended, the 3D copy is
 * collapsed, the live element for the current face is shown, and CompletedAnimation is raised on
 * this control.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lib.Base;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_Layout_PART, Type = typeof(Grid))]
    [TemplatePart(Name = TP_FrControl_PART, Type = typeof(FlipRotation))]
    public class FlipRotationControl : Flip
    {
        #region Constructors

        static FlipRotationControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FlipRotationControl), new FrameworkPropertyMetadata(typeof(FlipRotationControl)));
            // Changes the default render scale for this control to 0.8, where the base default is
            // 1.
            RenderAtScaleProperty.OverrideMetadata(typeof(FlipRotationControl), new FrameworkPropertyMetadata(0.8));
            FrontProperty.OverrideMetadata(typeof(FlipRotationControl), new FrameworkPropertyMetadata(OnFrontCallback));
            BackProperty.OverrideMetadata(typeof(FlipRotationControl), new FrameworkPropertyMetadata(OnBackCallback));
            // A default of true means the control starts on the front face.
            FrontVisibleProperty.OverrideMetadata(typeof(FlipRotationControl), new FrameworkPropertyMetadata(true, OnFrontVisibleCallback));
        }

        public FlipRotationControl()
        {
            // Each Loaded event captures the current face again and, when the back is showing,
            // sets the visibility again.
            Loaded += CubeRotationControl_Loaded;
        }
        #endregion

        #region Constants

        private const string TP_Layout_PART = "Layout";
        private const string TP_FrControl_PART = "FrControl";

        #endregion

        #region Properties

        private Grid Layout
        {
            get;
            set;
        }

        private FlipRotation FrControl
        {
            get;
            set;
        }

        #endregion

        #region Call Back

        private void OnFrontCallback(object newValue)
        {
            var element = newValue as FrameworkElement;
            if (element == null) return;

            AddLayoutElement(element, Visibility.Visible);
            // The handler captures whichever face FrontVisible currently names, not necessarily
            // this element. It is never removed, so it runs again on every later Loaded of this
            // element.
            element.Loaded += (s, e) =>
            {
                SetElement(FrontVisible);
            };
        }

        private static void OnFrontCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flip = (FlipRotationControl)d;
            var oldElement = e.OldValue as FrameworkElement;
            // The old element is taken out of the grid before the new one is added, so a replaced
            // face does not stay in the layout. When Layout is null, the old element was never
            // added.
            if (oldElement != null && flip.Layout != null)
                flip.Layout.Children.Remove(oldElement);
            flip.OnFrontCallback(e.NewValue);
        }

        private void OnBackCallback(object newValue)
        {
            var element = newValue as FrameworkElement;
            if (element == null) return;
            // Hidden, unlike Collapsed, keeps the back element taking layout space in the grid.
            AddLayoutElement(element, Visibility.Hidden);
        }

        private static void OnBackCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flip = (FlipRotationControl)d;
            var oldElement = e.OldValue as FrameworkElement;
            if (oldElement != null && flip.Layout != null)
                flip.Layout.Children.Remove(oldElement);
            flip.OnBackCallback(e.NewValue);
        }

        /// <summary>
        /// Does nothing until the template has supplied FrControl; CubeRotationControl_Loaded
        /// applies the starting state instead.
        /// </summary>
        private void OnFrontVisibleCallback(object oldValue, object newValue)
        {
            if (FrControl == null)
                return;

            // The inner control is shown before it flips, and SetCurrentVisible collapses it again
            // once the animation completes.
            FrControl.Visibility = Visibility.Visible;
            // Both faces are briefly made visible so they can be captured into the inner
            // FlipRotation as images, then hidden so only the 3D flip shows while it runs.
            var elementHide = GetElement((bool)oldValue);
            var elementShow = GetElement((bool)newValue);
            if (elementHide != null)
                elementHide.Visibility = Visibility.Visible;
            if (elementShow != null)
                elementShow.Visibility = Visibility.Visible;

            // For a flip from front (true) to back (false), SetElement(true) refreshes
            // FrControl.Front from Front and SetElement(false) refreshes FrControl.Back from Back.
            // Changes made since the last flip therefore show on both sides of the turn.
            SetElement((bool)oldValue);
            SetElement((bool)newValue);

            if (elementHide != null)
                elementHide.Visibility = Visibility.Hidden;
            if (elementShow != null)
                elementShow.Visibility = Visibility.Hidden;
            // Setting the inner FrontVisible starts its rotation. When it ends, the inner control
            // raises CompletedAnimation, which CrControl_CompletedAnimation handles.
            FrControl.FrontVisible = (bool)newValue;
        }

        private static void OnFrontVisibleCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flip = (FlipRotationControl)d;
            flip.OnFrontVisibleCallback(e.OldValue, e.NewValue);
        }

        #endregion

        #region Methods

        public override void OnApplyTemplate()
        {
            // Both setters keep the references from the first lookup, so later template
            // applications find nothing new.
            SetLayout();
            SetFrControl();
            base.OnApplyTemplate();
        }

        private void SetLayout()
        {
            if (Layout == null)
            {
                Layout = (Grid)Template.FindName(TP_Layout_PART, this);
                if (Front != null)
                    AddLayoutElement(Front, Visibility.Visible);
                if (Back != null)
                    AddLayoutElement(Back, Visibility.Hidden);
            }
        }

        private void SetFrControl()
        {
            if (FrControl == null)
            {
                FrControl = (FlipRotation)Template.FindName(TP_FrControl_PART, this);
                // The handler is attached only together with the first lookup, so repeated
                // template applications do not stack handlers.
                FrControl.CompletedAnimation += CrControl_CompletedAnimation;
            }
        }

        private void CrControl_CompletedAnimation(object sender, RoutedEventArgs e)
        {
            SetCurrentVisible();
            this.RaiseEvent(new RoutedEventArgs(CompletedAnimationEvent, this));
        }

        /// <summary>
        /// Runs after the flip ends: hides the 3D copy and shows the real element for the current
        /// face, so it takes input again.
        /// </summary>
        private void SetCurrentVisible()
        {
            FrControl.Visibility = Visibility.Collapsed;
            // Every face is hidden first, and then only the one that matches FrontVisible is
            // shown. With no Back set, the back state shows no live element.
            Front.Visibility = Visibility.Hidden;
            if (Back != null)
            {
                Back.Visibility = Visibility.Hidden;
            }

            if (FrontVisible)
            {
                Front.Visibility = Visibility.Visible;
            }
            else
            {
                if (Back != null)
                {
                    Back.Visibility = Visibility.Visible;
                }
            }
        }

        private void AddLayoutElement(FrameworkElement element, Visibility visibility)
        {
            if (Layout != null)
            {
                // Skips elements that are already children, because a visual can have only one
                // parent and Front and Back may be set both before and after the template is
                // applied.
                if (!Layout.Children.OfType<FrameworkElement>().Select(item => item).Contains(element))
                {
                    element.Visibility = visibility;
                    Layout.Children.Add(element);
                }
            }
        }

        private FrameworkElement GetElement(bool frontVisible)
        {
            // A false argument maps to Back and true maps to Front. The result is null when that
            // face is unset.
            return (frontVisible == false) ? Back : Front;
        }

        private void SetElement(bool frontVisible)
        {
            if (frontVisible == true)
            {
                // The face is captured at this control's current render size, truncated to whole
                // pixels; a zero size gives an empty capture.
                FrControl.Front = Front.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
            }
            else if (Back != null)
            {
                FrControl.Back = Back.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
            }
        }

        private void CubeRotationControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
            // Only the starting face is captured here; the other face is captured on the first
            // FrontVisible change.
            SetElement(FrontVisible);
            // Starting on the back face shows Back at once, without animating from the front.
            if (FrontVisible == false)
            {
                SetCurrentVisible();
                // FrControl was just collapsed, so any turn it starts here runs out of sight and
                // leaves it rotated toward the back for the next flip. When that turn completes,
                // this control still handles the event and raises CompletedAnimation.
                FrControl.FrontVisible = FrontVisible;
            }
        }
        #endregion
    }
}
