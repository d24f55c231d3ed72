/*
 * An MVVM Light message holding the MarkerInfo reference as passed in, so receivers see the same
 * object the sender holds.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    public class TimeLineRenameEventsMessage : MessageBase
    {
        public TimeLineRenameEventsMessage(MarkerInfo renameMarkerInfo)
        {
            RenameMarkerInfo = renameMarkerInfo;
        }

        public MarkerInfo RenameMarkerInfo { get; private set; }
    }
}
