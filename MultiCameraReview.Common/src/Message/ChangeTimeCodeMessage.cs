/*
 * Message carrying one TimeCode, set once through the constructor and read-only afterwards.
 */
using Lib.Common.Time;

namespace MultiCameraReview.Common.Message
{
    public class ChangeTimeCodeMessage
    {
        public TimeCode TimeCode { get; private set; }

        public ChangeTimeCodeMessage(TimeCode timeCode)
        {
            TimeCode = timeCode;
        }
    }
}
