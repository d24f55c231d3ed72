/*
 * Payload-free message with an empty constructor; its type is the signal.
 */
namespace MultiCameraReview.Common.Message
{
    public class ClearAllButtonStatsMessage
    {
        public ClearAllButtonStatsMessage()
        {
        }
    }
}
