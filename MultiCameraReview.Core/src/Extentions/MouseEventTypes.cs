/*
 * Click kinds and mouse buttons, with the button values in hexadecimal digits and None set to -1.
 */
namespace MultiCameraReview.Core.Extentions
{
    public enum MouseClickTypes
    {
        Click = 0x1,
        DoubleClick = 0x0010
    }

    public enum MouseEventTypes
    {
        None= - 1,
        LeftButton = 0x0001,
        RightButton = 0x0010,
        MiddleButton = 0x0100,
        X1Button = 0x0100,
        X2Button = 0x1000
    }
}
