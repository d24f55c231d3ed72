/*
 * A plain message class holding a MarkerInfo reference; the constructor stores the object itself,
 * not a copy.
 */
namespace MCRTimeline.Message
{
    public class TimeLineReCallEventsMessage
    {
        public MarkerInfo RenameMarkerInfo { get; private set; }

        public TimeLineReCallEventsMessage(MarkerInfo markerInfo)
        {
            RenameMarkerInfo = markerInfo;
        }
    }
}
