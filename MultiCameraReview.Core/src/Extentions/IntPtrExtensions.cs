/*
 * Treats a VideoCache as usable only when its BufferSize is above zero.
 */
using MultiCameraReview.Core.MediaToolKit.FrameRender;
using MultiCameraReview.Core.MediaToolKit.FrameRender.ImageRender;

namespace MultiCameraReview.Core.Extentions
{
    public static class IntPtrExtensions
    {
        public static bool IsValidate(this VideoCache ptr)
        {
            return ptr.BufferSize>0;
        }
    }
}
