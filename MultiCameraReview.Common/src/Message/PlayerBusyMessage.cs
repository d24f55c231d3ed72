using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Player Busy Message
    /// </summary>
    public class PlayerBusyMessage : MessageBase
    {
        /// <summary>
        /// True when the player reports busy; the setter is public, so receivers can change it.
        /// </summary>
        public bool PlayerBusy { get; set; }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="busy"></param>
        public PlayerBusyMessage(bool busy)
        {
            PlayerBusy = busy;
        }
    }
}
