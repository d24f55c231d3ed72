/*
 * Contract for registering message handlers, typed or untyped, and for unregistering them.
 */
using System;

namespace MultiCameraReview.Core.Core
{
    public interface IRegistorMessageRecieve
    {
        void RegistorRecieveMessage();

        void RegistorRecieveMessage<T>(Action<T> callAction);

        void UnRegistorMessage();
    }
}
