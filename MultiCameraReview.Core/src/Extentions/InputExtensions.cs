/*
 * Reports which mouse button is pressed, checking left, right, middle and the two extra buttons in
 * turn, or None.
 */
using System.Windows.Input;

namespace MultiCameraReview.Core.Extentions
{
    public static class InputExtensions
    {
        public static MouseEventTypes GetMouseEventInfomations(this MouseDevice mouse)
        {
            // With several buttons down only the first in this order counts, so left plus right
            // gives LeftButton.
            if (mouse.LeftButton == MouseButtonState.Pressed)
            {
                return MouseEventTypes.LeftButton;
            }

            if (mouse.RightButton == MouseButtonState.Pressed)
            {
                return MouseEventTypes.RightButton;
            }

            if (mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return MouseEventTypes.MiddleButton;
            }

            if (mouse.XButton1 == MouseButtonState.Pressed)
            {
                return MouseEventTypes.MiddleButton;
            }
            return mouse.XButton2 == MouseButtonState.Pressed ? MouseEventTypes.X2Button : MouseEventTypes.None;
        }
    }
}
