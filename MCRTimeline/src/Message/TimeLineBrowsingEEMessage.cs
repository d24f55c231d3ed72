/*
 * A plain message class with no data; only its type matters.
 */
namespace MCRTimeline.Message
{
    public class TimeLineBrowsingEEMessage
    {
        public TimeLineBrowsingEEMessage()
        {
        }
    }
}
