/*
 * MvvmLight message carrying a single warning text, which is fixed at construction.
 */
namespace MultiCameraReview.Common.Message
{
    public class SendToWarningMessage : GalaSoft.MvvmLight.Messaging.MessageBase
    {
        public SendToWarningMessage(string messageContent)
        {
            this.MessageContent = messageContent;
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MessageContent { get; private set; }
    }
}
