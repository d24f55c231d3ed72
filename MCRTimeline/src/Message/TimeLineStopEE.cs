/*
 * A plain message class with no data; only its type is meaningful.
 */
namespace MCRTimeline.Message
{
    public class TimeLineStopEE
    {
        public TimeLineStopEE()
        {
    }
    }
}
