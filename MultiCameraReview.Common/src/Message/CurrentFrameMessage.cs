/*
 * Message carrying one TimeCodeData frame value, fixed at construction; the type is imported
 * statically from MTimeCode4Control.
 */
using Lib.Common.Time;
using static Lib.Controls.MTimeCode4Control;

namespace MultiCameraReview.Common.Message
{
    public class CurrentFrameMessage
    {
        public CurrentFrameMessage(TimeCodeData frame)
        {
            Frame = frame;
        }

        public TimeCodeData Frame { get; private set; }
    }
}
