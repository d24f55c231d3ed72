/*
 * A plain message class whose TimeCode and Name stay writable after construction, so receivers can
 * change them, while Flag is fixed by the constructor.
 */
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineCreateMarkerMessage
    {
        public TimeCode TimeCode { get; set; }

        public string Name { get; set; }

        public bool Flag { get; private set; }

        public TimeLineCreateMarkerMessage(TimeCode timeCode, string name, bool flag)
        {
            TimeCode = timeCode;
            Name = name;
            Flag = flag;
        }
    }
}
