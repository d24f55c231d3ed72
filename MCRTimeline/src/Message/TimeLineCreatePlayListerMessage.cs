/*
 * Same shape as TimeLineCreateMarkerMessage: writable TimeCode and Name, and a Flag fixed at
 * construction.
 */
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineCreatePlayListerMessage
    {
        public TimeCode TimeCode { get; set; }

        public string Name { get; set; }

        public bool Flag { get; private set; }

        public TimeLineCreatePlayListerMessage(TimeCode timeCode, string name, bool flag)
        {
            TimeCode = timeCode;
            Name = name;
            Flag = flag;
        }
    }
}
