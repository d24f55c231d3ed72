/*
 * Slow-motion levels whose numeric value equals the factor in the name, so casting Slow_6 to int
 * gives 6.
 */
using MultiCameraReview.Common;

namespace MultiCameraReview.Core.MediaToolKit.FrameRender
{
    public enum SuperSlowMotions
    {
        /// <summary>
        /// None, Slow_1 and Slow_2 all point to the same image, so an image lookup cannot tell them
        /// apart.
        /// </summary>
        [RefrenceImageAttribute("24_Slomo2x_v2.png")]
        None = 0,

        [RefrenceImageAttribute("24_Slomo2x_v2.png")]
        Slow_1 = 1,

        [RefrenceImageAttribute("24_Slomo2x_v2.png")]
        Slow_2 = 2,

        [RefrenceImageAttribute("24_Slomo3x_v2.png")]
        Slow_3 = 3,

        [RefrenceImageAttribute("24_Slomo4x_v2.png")]
        Slow_4 = 4,

        [RefrenceImageAttribute("24_Slomo6x_v2.png")]
        Slow_6 = 6,

        [RefrenceImageAttribute("24_Slomo8x_v2.png")]
        Slow_8 = 8,

        [RefrenceImageAttribute("24_Slomo10x_v2.png")]
        Slow_10 = 10,

        [RefrenceImageAttribute("24_Slomo12x_v2.png")]
        Slow_12 = 12,

        [RefrenceImageAttribute("24_Slomo14x_v2.png")]
        Slow_14 = 14,

        /// <summary>
        /// Only the listed factors exist, and 16 is the largest.
        /// </summary>
        [RefrenceImageAttribute("24_Slomo16x_v2.png")]
        Slow_16 = 16

    }
}
