/*
 * A plain message class carrying a single timecode fixed at construction.
 */
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineDoubClickMarker
    {
        public TimeCode TimeCode { get; private set; }

        public TimeLineDoubClickMarker(TimeCode timeCode)
        {
            TimeCode = timeCode;
        }
    }
}
