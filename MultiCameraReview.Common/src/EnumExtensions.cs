/*
 * Converts between timecode standards and frame rates in both directions: PAL pairs with 25 fps,
 * non-drop NTSC with 30 fps, and drop-frame NTSC with 29 fps.
 */
using Lib.Common.Enum;
using ObroRen;

namespace MultiCameraReview.Common
{
    public static class EnumExtensions
    {
        public static FrameRate ToFrameRate(this LAL_TIMECODE_STANDARD standardType)
        {
            switch (standardType)
            {
                case LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL:
                    return FrameRate.FR_25FPS;
                case LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_NODROP:
                    return FrameRate.FR_30FPS;
                case LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_DROP:
                    return FrameRate.FR_29FPS;
                // Any other standard falls back to 25 fps, so an unknown standard comes back as
                // PAL after a round trip through FromFrameRate.
                default:
                    return FrameRate.FR_25FPS;
            }
        }

        public static LAL_TIMECODE_STANDARD FromFrameRate(this FrameRate frameRate)
        {
            switch (frameRate)
            {
                case FrameRate.FR_25FPS:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL;
                case FrameRate.FR_30FPS:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_NODROP;
                case FrameRate.FR_29FPS:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_DROP;
                // Any other frame rate falls back to PAL.
                default:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL;
            }
        }
    }
}
