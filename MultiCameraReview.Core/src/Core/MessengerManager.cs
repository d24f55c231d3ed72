using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// Announces a change in server connection state.
    /// </summary>
    public class  ServerconnectMessage:MessageBase
    {
        /// <summary>
        /// ctros
        /// </summary>
        /// <param name="connectServer"></param>
        public ServerconnectMessage(bool connectServer)
        {
            ConnectServer = connectServer;

        }
        /// <summary>
        ///     获取是否连接到服务器
        /// </summary>
        /// <value> <c>true</c> if [connect server]; otherwise, <c>false</c> . </value>
        public bool ConnectServer { get; private set; }
    }
    /// <summary>
    /// Single shared instance; the constructor adds no setup.
    /// </summary>
    public class  MessengerManager
    {
        #region Singleton

        private static readonly MessengerManager _instance = new MessengerManager();

        /// <summary>
        ///     Gets used to access the instance.
        /// </summary>
        public static MessengerManager Instance
        {
            get { return _instance; }
        }

         /// <summary>
         /// Cleanup is only called when Default is the concrete MVVM Light Messenger; any other
         /// IMessenger implementation is left untouched.
         /// </summary>
         public void  UnRegistorMessage()
         {
             var u =GalaSoft.MvvmLight.Messaging.Messenger.Default as GalaSoft.MvvmLight.Messaging.Messenger;
             if (u!=null)
             {
                 u.Cleanup();
             }
         }
        #endregion
    }
}
