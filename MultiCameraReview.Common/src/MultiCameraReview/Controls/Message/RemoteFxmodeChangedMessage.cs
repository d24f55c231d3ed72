namespace MultiCameraReview.Controls.Message
{
    using GalaSoft.MvvmLight.Messaging;

    /// <summary>
    /// Messenger payload telling listeners that the remote fx mode changed.
    /// </summary>
    public class RemoteFxmodeChangedMessage : MessageBase
    {
        #region Properties
        /// <summary>
        /// True when the attached remote was deactivated or removed rather than simply switched.
        /// </summary>
        public bool AttachedRemoteDeactivatedOrRemoved { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the RemoteFxmodeChangedMessage class.
        /// </summary>
        /// <param name="attachedRemoteDeactivatedOrRemoved">Whether the attached remote was deactivated or removed.</param>
        public RemoteFxmodeChangedMessage(bool attachedRemoteDeactivatedOrRemoved)
        {
            this.AttachedRemoteDeactivatedOrRemoved = attachedRemoteDeactivatedOrRemoved;
        }
        #endregion
    }
}
