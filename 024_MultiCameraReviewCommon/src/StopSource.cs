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
        OnlyStop
    }
}
