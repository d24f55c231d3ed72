/*
 * An MVVM Light message without fields, so it conveys only its arrival.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineLoadMarkerMessage : MessageBase
    {
        public TimeLineLoadMarkerMessage()
        {
        }
    }
}
