/*
 * MvvmLight message with no data, so receivers react to its type alone.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// 左下角选择attached服务器Message
    /// </summary>
    public class UserSelectAttachedServerMessage : MessageBase
    {
        public UserSelectAttachedServerMessage()
        {
        }
    }
}
