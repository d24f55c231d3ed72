namespace MultiCameraReview.Common
{
    /// <summary>
    /// Result of a channel status update on the controlled outputs. ServerManager drops every
    /// status from TaEqTc_False on, so the statuses that are passed on stand before it.
    /// </summary>
    public enum ChannelTakeStatus
    {
        Ok = 0,
        Take,
        Release,
        TaEqTc_False,
        /// <summary>
        /// The status a channel event carries when the output was taken.
        /// </summary>
        TAKE = Take
    }
}
