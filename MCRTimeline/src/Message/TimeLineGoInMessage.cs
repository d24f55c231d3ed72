/*
 * An MVVM Light message with no payload; its type is the whole signal.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineGoInMessage : MessageBase
    {
        public TimeLineGoInMessage()
        {
        }
    }
}
