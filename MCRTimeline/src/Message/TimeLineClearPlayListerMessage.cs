/*
 * A payload-free MVVM Light message, distinguished only by its type.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineClearPlayListerMessage : MessageBase
    {
        public TimeLineClearPlayListerMessage()
        {
        }
    }
}
