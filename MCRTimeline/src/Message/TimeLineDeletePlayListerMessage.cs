/*
 * An MVVM Light message carrying one name string, read-only after the constructor sets it.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineDeletePlayListerMessage : MessageBase
    {
        public string Name { get; private set; }

        public TimeLineDeletePlayListerMessage(string name)
        {
            Name = name;
        }

    }
}
