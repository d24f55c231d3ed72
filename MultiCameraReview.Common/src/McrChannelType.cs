namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// The output of the attached remote that a clip is loaded to.
    /// </summary>
    public enum McrChannelType
    {
        PGM,
        PRV
    }
}
