using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.MouseHandler;

namespace MultiCameraReview.Core.MediaToolKit
{
    /// <summary>
    /// Wrapper kinds. Mosaic and LayOut each name a mouse handler type, and None and Current name
    /// none.
    /// </summary>
    public enum WrapperType
    {
        None = -1,

        [MouseHandler(typeof (PlayerHandler))] Mosaic = 0,

        [MouseHandler(typeof (LayOutHandler))] LayOut = 1,

        Current = 2
    }
}
