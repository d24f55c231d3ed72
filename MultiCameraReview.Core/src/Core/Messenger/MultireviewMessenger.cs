using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Lib.Base;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;

namespace MultiCameraReview.Core.Core.Messenger
{
    /// <summary>
    ///     a wapper of IMessageInterface allow send a message on ui thread
    /// </summary>
    public class MultireviewMessenger : IMultireviewMessenger
    {
        public IMessenger Messenger
        {
            // Every send goes through the MVVM Light default messenger, so recipients must
            // register there.
            get { return GalaSoft.MvvmLight.Messaging.Messenger.Default; }
        }
        /// <summary>
        /// send a messag on ui thread via params
        /// </summary>
        public  void SendMessageOnUI<T>(params object[] @params) where T : class
        {
             this.SendMessageOnUI(TypeActivator.CreateInstance<T>(@params));
        }
        /// <summary>
        /// send a messag on background  thread via params
        /// </summary>
        public async void SendMessage<T>(params object[] @params) where T : class
        {
             await  this.SendMessage(TypeActivator.CreateInstance<T>(@params));
        }
        /// <summary>
        ///     预留一个当消息通常 在后台线程发出  且 在后台线程之中向数据模型写值 而导致tagetbinding数据源Ui错误
        ///     这里默认 的向UI线程发送 而不是主线程 特殊需求我通过 Sendmessageonui 函数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        public async Task SendMessage<T>(T t) where T : class
        {
            try
            {
                // Delivering on the UI dispatcher lets recipients update bound data without
                // cross-thread errors.
                await DispatcherHelper.InvokeAsync(() =>
                {
                   
                    // During shutdown the message is dropped silently instead of being sent to
                    // views that are being torn down.
                    if (DispatcherHelper.UiDispatcher.HasShutdownStarted  || DispatcherHelper.UiDispatcher.HasShutdownFinished)
                    {
                        return;
                    }
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<T>(t);
                });
            }
            catch (System.Exception exception)
            {
                // Failures are routed to ExceptionHandler so they are not lost in an unobserved
                // task.
                ExceptionHandler.ThrowException<System.Exception>(exception, ExceptionType.Normal);
            }           
        }

        public void SendMessageOnUI<T>(T t) where T : class
        {
            // Blocks or runs inline depending on InvokeOnUi; unlike SendMessage there is no
            // shutdown check.
            DispatcherHelper.InvokeOnUi(() => GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<T>(t));
        }

        public MultireviewMessenger()
        {


        }
    }
}
