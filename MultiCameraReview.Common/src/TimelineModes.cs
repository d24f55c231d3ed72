namespace MultiCameraReview.Common
{
    /// <summary>
    /// TimelineModes
    /// </summary>
    public enum TimelineModes
    {
        /// <summary>
        /// Follows program edit over associated recorder
        /// </summary>
        TIMELIN_EE = 0x0,

        /// <summary>
        /// Follows an archived train over a recorder
        /// </summary>
        TIMELIN_TRAIN = 0x1,

        /// <summary>
        /// Manages the timeline of a clip which is part of the play-list using an asscociated recorder
        /// </summary>
        TIMELIN_CLIP = 0x2,

        /// <summary>
        /// plays the clip from a gtc server without using the associated recorder
        /// </summary>
        TIMELIN_GTC = 0x3
    }
}
