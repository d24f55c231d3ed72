/*
 * A payload-free MVVM Light message; the type alone carries the meaning.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineRedrawTimelineMessage : MessageBase
    {
        public TimeLineRedrawTimelineMessage()
        {
        }
    }
}
