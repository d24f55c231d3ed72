namespace MultiCameraReview.Common
{
    /// <summary>
    /// Stop failed sources
    /// </summary>
    public enum StopFailedSources
    {
        /// <summary>
        /// Server err
        /// </summary>
        ServerStopError,

        /// <summary>
        ///  clip err
        /// </summary>
        ClipInfoError
    }
}
