/*
 * An MVVM Light message with no payload; receivers key on the type.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineClearAllMarkerMessage : MessageBase
    {
        public TimeLineClearAllMarkerMessage()
        {
        }
    }
}
