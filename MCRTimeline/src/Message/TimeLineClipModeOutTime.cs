/*
 * A plain message class holding one timecode that cannot change after construction.
 */
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineClipModeOutTime
    {
        public TimeCode CurrentTimeCode { get; private set; }

        public TimeLineClipModeOutTime(TimeCode currentTimeCode)
        {
            CurrentTimeCode = currentTimeCode;
        }
    }
}
