namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// Contract for sending a message object of any reference type.
    /// </summary>
    public interface IRegistorMessageSender
    {
        void SendMessage<T>(T t) where T :class ;
    }
}
