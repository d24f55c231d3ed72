/*
 * Carries no data, so receivers react to the message type alone.
 */
namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// 双击分割条移动到收藏状态
    /// </summary>
    public class SplitterCommandMessage
    {
        public SplitterCommandMessage()
        {
            
        }
    }
}
