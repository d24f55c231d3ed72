/*
 * Empty marker message; receivers react to its type alone.
 */
namespace MultiCameraReview.Common.Message
{
    public class ChangeMainFrameMessage
    {
    }
}
