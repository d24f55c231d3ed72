/*
 * Carries no data; a receiver registered for this type reacts to its arrival.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineClearNormalMarkerMessage : MessageBase
    {
        public TimeLineClearNormalMarkerMessage()
        {
        }
    }
}
