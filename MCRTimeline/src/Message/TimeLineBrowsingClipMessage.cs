/*
 * A plain message class with four read-only timecodes, set in the order in, start, end, out. It
 * also has SeekTimeCode and ClipItems, which the constructor leaves for the sender to assign;
 * ClipItems stays null until then.
 */
using System.Collections.ObjectModel;
using Lib.Common.Time;
using MCRTimeline.Model;

namespace MCRTimeline.Message
{
    public class TimeLineBrowsingClipMessage
    {
        public TimeCode InTime { get; private set; }
        public TimeCode OutTime { get; private set; }
        public TimeCode StartTime { get; private set; }
        public TimeCode EndTime { get; private set; }
        public TimeCode SeekTimeCode { get; set; }
        public ObservableCollection<ClipBarItemInfo> ClipItems { get; set; } 

        public TimeLineBrowsingClipMessage(TimeCode inTime, TimeCode startTime, TimeCode endTime, TimeCode outTime)
        {
            InTime = inTime;
            OutTime = outTime;
            StartTime = startTime;
            EndTime = endTime;
        }
    }
}
