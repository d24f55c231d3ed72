/*
 * Frame fill modes, each tagged with a FillMode pair such as 16,9. ModelNull and Mode_Fill both
 * carry 1,1.
 */
using MultiCameraReview.Core.Attributes;

namespace MultiCameraReview.Core.MediaToolKit
{
    public enum FrameFillMode
    {
        [FillMode(1,1)]
        ModelNull = -1,
        [FillMode(1,1)]
        Mode_Fill = 0,

        [FillMode(16,9)]
        Mode_16_9 = 1,

        [FillMode(16,10)]
        Mode_16_10 = 2,

        [FillMode(4,3)]
        Model_4_3 = 3
    }
}
