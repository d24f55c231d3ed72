namespace MultiCameraReview.Common
{
    /// <summary>
    /// Stop source
    /// </summary>
    public enum StopSource
    {
        /// <summary>
        /// App close
        /// </summary>
        ApplicationShutdown,

        /// <summary>
        /// Onyl Stop
        /// </summary>
        OnlyStop,

        /// <summary>
        /// The growing clip reached the longest time the LAL gives it
        /// </summary>
        LALGrowClipTime
    }
}
