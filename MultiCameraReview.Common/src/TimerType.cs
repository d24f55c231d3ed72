namespace MultiCameraReview.Common
{
    /// <summary>
    /// the status flag of operation
    /// </summary>
    public enum TimerType
    {
        /// <summary>
        /// Clip creating
        /// </summary>
        CreateClip,

        /// <summary>
        /// add to play list header
        /// </summary>
        AddToPlayList,

        /// <summary>
        /// timeout
        /// </summary>
        TimeOut,

        TabManageTimer
    }
}
