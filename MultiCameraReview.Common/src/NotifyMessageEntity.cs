namespace MultiCameraReview.Common
{
    using GalaSoft.MvvmLight;

    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core.Core;

    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="NotifyMessageEntity" />
    /// </summary>
    public class NotifyMessageEntity : ObservableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyMessageEntity"/> class.
        /// </summary>
        /// <param name="messageFlag">The messageFlag<see cref="NotifyFlags"/></param>
        /// <param name="message">The message<see cref="string"/></param>
        public NotifyMessageEntity(NotifyFlags messageFlag, string message)
        {
            // Stored as given; a null message is not replaced.
            this.Message = message;
            // Plain auto-properties, so no change notification despite the ObservableObject base.
            this.MessageFlag = messageFlag;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the MessageFlag
        /// </summary>
        public MultiCameraReview.Core.Core.NotifyFlags MessageFlag { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="MessageEntityQueue" />
    /// </summary>
    public class MessageEntityQueue : Queue<NotifyMessageEntity>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageEntityQueue"/> class.
        /// </summary>
        public MessageEntityQueue()
            : base(2)
        {
        }
        #endregion
    }
}
