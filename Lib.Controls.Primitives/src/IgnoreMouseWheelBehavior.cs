/*
 * Behavior that keeps wheel input from the attached element's descendants and passes it outward
 * instead. The preview event is marked handled, so the original MouseWheel no longer bubbles. A
 * fresh MouseWheel event with the same device, timestamp and delta is then raised on the element
 * itself, and it bubbles up to the element's ancestors.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Lib.Controls.Primitives
{
    public sealed class IgnoreMouseWheelBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
            base.OnDetaching();
        }

        private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;

            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent
            };

            AssociatedObject.RaiseEvent(eventArg);
        }
    }
}
