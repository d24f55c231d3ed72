using System.Threading.Tasks;
using MultiCameraReview.Core.Core.Messenger;

namespace MultiCameraReview.Core.Core.Messenger
{
    /// <summary>
    ///     Contain signaltons instance who impelmented IMultireviewMessenger interface
    /// </summary>
    public static class MessageSender
    {
        /// <summary>
        ///     messengerInstance wrappper
        /// </summary>
        /// <value> The messenger. </value>
        public static IMultireviewMessenger MessengerInstance { get; set; }

        /// <summary>
        ///     initalize
        /// </summary>
        /// <param name="messengerInstance"> </param>
        public static void Initialize(IMultireviewMessenger messengerInstance)
        {
            MessengerInstance = messengerInstance;
        }

        /// <summary>
        ///     send a message on a backgroud thread
        /// </summary>
        /// <typeparam name="T"> </typeparam>
        /// <param name="t"> </param>
        public static Task SendMessage<T>(T t) where T : class
        {
            // With MultireviewMessenger the send is marshalled to the UI dispatcher, despite the
            // summary above.
            return MessengerInstance.SendMessage(t);
        }
        /// <summary>
        /// send a message on a backgroud thread use by params
        /// </summary>
        public static void SendMessage<T>(params object[] param) where T : class
        {
         
               // With MultireviewMessenger this overload is fire-and-forget, so callers cannot
               // observe its completion or its failure.
               MessengerInstance.SendMessage<T>(param);
        }
        /// <summary>
        ///     send a messag on a ui thread
        /// </summary>
        /// <typeparam name="T"> </typeparam>
        /// <param name="t"> </param>
        public static void SendMessageOnUI<T>(T t) where T : class
        {
            MessengerInstance.SendMessageOnUI(t);
        }
        ///  <summary>
        ///  send a message on ui thread use by params
        ///  </summary>
        public static void SendMessageOnUI<T>(params object[] param) where T : class
        {
            // The params are passed to a constructor of T to create the message.
            MessengerInstance.SendMessageOnUI<T>(param);
        }
    }
}
