namespace MultiCameraReview.Common.Extensions
{
    /// <summary>
    /// Message BoxGuids
    /// </summary>
    public enum MessageBoxGuids
    {
        /// <summary>
        /// Implicit values 0, 1, 2. Add new members at the end.
        /// </summary>
        ServerDisConnected,
        ModeTopOfMessageBox,
        SingleOne,

        /// <summary>
        /// Error boxes of the client start (MessageBoxWrapper.SendToErrorBox).
        /// </summary>
        ButtonA
    }
}
