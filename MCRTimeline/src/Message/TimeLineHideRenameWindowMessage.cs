/*
 * A payload-free MVVM Light message; only its type can matter to a receiver.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineHideRenameWindowMessage : MessageBase
    {
        public TimeLineHideRenameWindowMessage()
        {
        }
    }
}
