/*
 * An MVVM Light message carrying one integer step, fixed at construction.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineSeekCueMessage : MessageBase
    {
        public int Step { get; private set; }

        public TimeLineSeekCueMessage(int step)
        {
            Step = step;
        }
    }
}
