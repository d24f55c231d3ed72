/*
 * An MVVM Light message carrying one timecode and nothing else, read-only once constructed.
 */
using GalaSoft.MvvmLight.Messaging;
using Lib.Common.Time;

namespace MCRTimeline.Message
{
    public class TimeLineGetCuePointMessage : MessageBase
    {
        public TimeCode TimeCode { get; private set; }
 
        public TimeLineGetCuePointMessage(TimeCode timeCode)
        {
            TimeCode = timeCode;
        }
    }
}
