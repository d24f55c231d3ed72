/*
 * Same shape as the mark-in message: one read-only timecode set by the constructor.
 */
using GalaSoft.MvvmLight.Messaging;
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineChangeMarkOutMessage : MessageBase
    {
        public TimeCode TimeCode { get; private set; }

        public TimeLineChangeMarkOutMessage(TimeCode timeCode)
        {
            TimeCode = timeCode;
        }
    }
}
