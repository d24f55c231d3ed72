/*
 * Adds an attached IsGotFocus flag that gives keyboard focus to an element when the value becomes
 * true, so a binding can move focus.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public static class FocusHelper
    {
        #region IsGotFocus

        /// <summary>
        /// IsGotFocus IsGotFocus；bool 控件是否被选择为焦点
        /// </summary>
        public static readonly DependencyProperty IsGotFocusProperty
           = DependencyProperty.RegisterAttached("IsGotFocus", typeof(bool), typeof(FocusHelper),
           new PropertyMetadata(OnIsGotFocusCallback));

        /// <summary>
        /// The direct cast throws for a DependencyObject that is not a FrameworkElement. The
        /// callback runs only when the value changes, so focusing the element again needs a change
        /// back to false first. Going to false does not take focus away.
        /// </summary>
        private static void OnIsGotFocusCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (FrameworkElement)d;
            if ((bool)e.NewValue)
            {
                control.Focus();
            }
        }

        /// <summary>
        /// GetIsGotFocus
        /// </summary>
        /// <param name="obj">控件</param>
        /// <returns>假/真</returns>
        public static bool GetIsGotFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsGotFocusProperty);
        }

        /// <summary>
        /// SetIsGotFocus
        /// </summary>
        /// <param name="obj">当前控件</param>
        /// <param name="value">假/真</param>
        public static void SetIsGotFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(IsGotFocusProperty, value);
        }

        #endregion IsGotFocus
    }
}
