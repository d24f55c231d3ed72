/*
 * A plain message class carrying one read-only pause flag.
 */
namespace MCRTimeline.Message
{
    public class TimeLineTrainModeMessage
    {
        public bool IsPause { get; private set; }
        
        public TimeLineTrainModeMessage(bool isPause)
        {
            IsPause = isPause;
        }
    }
}
