/*
 * A slider whose value jumps to the clicked point and then follows the pointer while the left
 * button stays held. Template application turns on move-to-point, and each drag move is turned
 * into a new press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace TORBETOR.Controls
{
    /// <summary>
    /// a slider that can be set to goto a location when clicked
    /// </summary>
    public class GotoSlider : Slider
    {
        static GotoSlider()
        {
            // Makes themes look up a style keyed by GotoSlider instead of Slider.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GotoSlider), new FrameworkPropertyMetadata(typeof(GotoSlider)));
        }

        #region "Event handling"

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Each move with the left button held is re-raised as a left press, so
                // move-to-point treats it as a fresh click.
                this.RaiseEvent(new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left)
                {
                    RoutedEvent = GotoSlider.PreviewMouseLeftButtonDownEvent,
                    Source = e.Source,
                });
            }

            base.OnPreviewMouseMove(e);
        }

        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Setting this on every template application keeps click-to-position enabled.
            this.IsMoveToPointEnabled = true;
        }
    }
}
