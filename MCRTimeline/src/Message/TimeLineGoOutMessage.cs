/*
 * Carries nothing; receivers respond to this message type alone.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineGoOutMessage : MessageBase
    {
        public TimeLineGoOutMessage()
        {
        }
    }
}
