/*
 * An MVVM Light message carrying four timecodes fixed at construction; the constructor takes
 * start, end, in, out, an order that differs from the property declarations.
 */
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class StoryBoardSaveClipMessage : GalaSoft.MvvmLight.Messaging.MessageBase
    {
        public TimeCode InTime { get; private set; }
        public TimeCode OutTime { get; private set; }
        public TimeCode StartTime { get; private set; }
        public TimeCode EndTime { get; private set; }

        public StoryBoardSaveClipMessage(TimeCode startTime, TimeCode endTime, TimeCode inTime, TimeCode outTime)
        {
            InTime = inTime;
            OutTime = outTime;
            StartTime = startTime;
            EndTime = endTime;
        }
    }
}
