using System.Windows;
using System.Windows.Input;


namespace MultiCameraReview.Core.Helper
{
    public static class FocusManagerHelper
    {
        /// <summary>
        /// Returns the logical focus of the element's focus scope, which can differ from the
        /// element holding keyboard focus.
        /// </summary>
        public static IInputElement GetFocusedElement(DependencyObject element)
        {
            return FocusManager.GetFocusedElement(FocusManager.GetFocusScope(element));
        }

        internal static bool IsKeyboardFocused(UIElement element)
        {
            return element.IsKeyboardFocused;
        }

        internal static bool IsKeyboardFocusWithin(UIElement element)
        {
            return element.IsKeyboardFocusWithin;
        }
    }
}
