/*
 * Synthesizes a MouseDoubleClick routed event for elements that opt in through
 * IsEnabledMouseDoubleClick. Each preview left-button press is timed, and a second press on the
 * same element within MaxClickInterval milliseconds raises the bubbling event. The last press time
 * and element are static and shared by all opted-in elements, so a press on a different element
 * restarts the pair.
 */
using Lib.Base;
using System;
using System.Windows;
using System.Windows.Input;

namespace Lib.Controls.Primitives
{
    public static class MouseHelper
    {
        /// <summary>
        /// Presses are watched in the tunnelling preview phase, which arrives before any child can
        /// handle the bubbling press. Enabling subscribes and disabling unsubscribes, and the
        /// callback runs only on value changes, so repeated sets do not subscribe twice.
        /// </summary>
        private static void OnIsEnabledMouseDoubleClickCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement source))
            {
                return;
            }
            if (e.NewValue.ToBoolean())
            {
                source.PreviewMouseLeftButtonDown += source_MouseLeftButtonDown;
            }
            else
            {
                source.PreviewMouseLeftButtonDown -= source_MouseLeftButtonDown;
            }
        }

        /// <summary>
        /// Time and element of the last click; only two clicks on the same element within 500 ms
        /// count as a double click.
        /// </summary>
        private static DateTime? _lastClickTime;
        /// <summary>
        /// Held as a weak reference, so remembering the last clicked element does not keep it
        /// alive.
        /// </summary>
        private static WeakReference _lastClickElement;
        private const int MaxClickInterval = 500;     // 最大鼠标点击间隔，单位毫秒
        private static void source_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var fwselth = (FrameworkElement)sender;
            // Example: presses at 0 ms and 300 ms on the same element raise the event, while
            // presses at 0 ms and 600 ms make the second press the new first press.
            if ((_lastClickTime.HasValue)
                && _lastClickElement != null && ReferenceEquals(_lastClickElement.Target, fwselth)
                && (DateTime.Now.Subtract(_lastClickTime.Value).TotalMilliseconds <= MaxClickInterval))
            {
                // The event's source is the pressed element and it bubbles to the ancestors. The
                // original press is not marked handled, so it continues its normal routing.
                fwselth.RaiseEvent(new RoutedEventArgs(MouseDoubleClickEvent, fwselth));
                // Clearing the time makes a third quick press start a new pair instead of raising
                // another event.
                _lastClickTime = null;
            }
            else
            {
                _lastClickTime = DateTime.Now;
                _lastClickElement = new WeakReference(fwselth);
            }
        }

        #region  IsEnabledMouseDoubleClick

        /// <summary>
        /// IsEnabledMouseDoubleClick，IsEnabledMouseDoubleClick；bool 是否支持鼠标双击。
        /// </summary>
        public static bool GetIsEnabledMouseDoubleClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledMouseDoubleClickProperty);
        }

        /// <summary>
        /// IsEnabledMouseDoubleClick，IsEnabledMouseDoubleClick；bool 是否支持鼠标双击。
        /// </summary>
        public static void SetIsEnabledMouseDoubleClick(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledMouseDoubleClickProperty, value);
        }

        public static readonly DependencyProperty IsEnabledMouseDoubleClickProperty =
            DependencyProperty.RegisterAttached("IsEnabledMouseDoubleClick", typeof(bool), typeof(MouseHelper),
                                                new PropertyMetadata(false, OnIsEnabledMouseDoubleClickCallback));
        #endregion  IsEnabledMouseDoubleClick

        #region MouseDoubleClick

        public static readonly RoutedEvent MouseDoubleClickEvent =
            EventManager.RegisterRoutedEvent("MouseDoubleClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MouseHelper));

        public static void AddMouseDoubleClickHandler(UIElement element, RoutedEventHandler handler)
        {
            element.AddHandler(MouseDoubleClickEvent, handler);
        }

        public static void RemoveMouseDoubleClickHandler(UIElement element, RoutedEventHandler handler)
        {
            element.RemoveHandler(MouseDoubleClickEvent, handler);
        }
        #endregion MouseDoubleClick
    }
}
