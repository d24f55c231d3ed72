/*
 * Border colours, each tagged with the resource key of its brush. None maps to the key
 * "Traceparent".
 */
using MultiCameraReview.Core.Attributes;

namespace MultiCameraReview.Core.MediaToolKit.FrameRender
{
    public enum BorderTypes
    {
        [ResourceKey("Traceparent")] None = 0,

        [ResourceKey("OrangeBrush")] Orange = 1,

        [ResourceKey("BlueBrush")] Blue = 2,

        [ResourceKey("RedBrush")] Red = 3,

        [ResourceKey("GreenBrush")] Green = 4
    }
}
