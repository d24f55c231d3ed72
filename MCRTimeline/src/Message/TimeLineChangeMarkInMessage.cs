/*
 * An MVVM Light message carrying one timecode, which is fixed once the constructor sets it.
 */
using GalaSoft.MvvmLight.Messaging;
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineChangeMarkInMessage : MessageBase
    {
        public TimeCode TimeCode { get; private set; }

        public TimeLineChangeMarkInMessage(TimeCode timeCode)
        {
            TimeCode = timeCode;
        }
    }
}
