/*
 * Wraps an MvvmLight IMessenger. Messages go out either as a ready object or as an argument list,
 * through an awaitable Task overload or through variants that send on the UI thread.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;

namespace MultiCameraReview.Core.Core.Messenger
{
    public interface IMultireviewMessenger
    {
        IMessenger Messenger { get; }

        Task SendMessage<T>(T t) where T :class;

        void SendMessage<T>(params object[] @params) where T :class;

        void SendMessageOnUI<T>(T t) where T :class;

        void SendMessageOnUI<T>(params object[] @params) where T :class;

    }
}
