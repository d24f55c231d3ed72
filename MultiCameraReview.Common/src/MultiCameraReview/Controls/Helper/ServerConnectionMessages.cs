/*
 * Defines MvvmLight messages that ask for a clip or playlist database resync from one server, ask
 * for one storyboard's playlist to be resynced, and signal that such a specific playlist update
 * has finished. Each message carries only what its receivers need, a server id or a storyboard,
 * plus the optional sender and target held by MessageBase.
 */
namespace MultiCameraReview.Controls.Helper
{
    using GalaSoft.MvvmLight.Messaging;

    /// <summary>
    /// Carries no payload, so the message type itself is the whole signal.
    /// </summary>
    public class LALSpecificPlaylistDatabaseUpdateCompletedMessage : MessageBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LALSpecificPlaylistDatabaseUpdateCompletedMessage class.
        /// </summary>
        public LALSpecificPlaylistDatabaseUpdateCompletedMessage()
        {
            
        }
        #endregion
    }

    public class StartClipDatabaseResyncMessage : MessageBase
    {
        #region Properties
        /// <summary>
        /// Set only in the constructor; the private setter keeps the server id fixed once the
        /// message is built.
        /// </summary>
        public uint ServerId { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the StartClipDatabaseResyncMessage class.
        /// </summary>
        /// <param name="serverId">The server from which to resync.</param>
        public StartClipDatabaseResyncMessage(uint serverId)
        {
            this.ServerId = serverId;
        }
        #endregion
    }


    public class StartPlaylistDatabaseResyncMessage : MessageBase
    {
        #region Properties
        public uint ServerId { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the StartPlaylistDatabaseResyncMessage class.
        /// </summary>
        /// <param name="serverId">The server from which to resync.</param>
        public StartPlaylistDatabaseResyncMessage(uint serverId)
        {
            this.ServerId = serverId;
        }
        #endregion
    }

    public class StartSpecificPlaylistDatabaseResyncMessage : MessageBase
    {
        #region Properties
        /// <summary>
        /// Unlike the server id messages, this has a public setter, so a receiver can replace the
        /// storyboard after construction.
        /// </summary>
        public MultiCameraReview.Common.StoryBoard StoryboardToResync { get; set; }
            #endregion

            #region Constructor
        /// <summary>
        /// Chains to the three-argument constructor with null sender and target, so MessageBase
        /// records neither.
        /// </summary>
        public StartSpecificPlaylistDatabaseResyncMessage(MultiCameraReview.Common.StoryBoard storyboardToResync)
            : this(storyboardToResync, null, null)
            {
            }

        public StartSpecificPlaylistDatabaseResyncMessage(MultiCameraReview.Common.StoryBoard storyboardToResync, object sender)
            : this(storyboardToResync, sender, null)
            {
            }

        /// <summary>
        /// Hands sender and target to MessageBase before storing the storyboard.
        /// </summary>
        public StartSpecificPlaylistDatabaseResyncMessage(MultiCameraReview.Common.StoryBoard storyboardToResync, object sender, object target)
            : base (sender, target)
            {
            this.StoryboardToResync = storyboardToResync;
            }
            #endregion
    }
}
