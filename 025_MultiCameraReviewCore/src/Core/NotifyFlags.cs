namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// The values are numbered in sequence, not as bit flags; Normal is the default.
    /// </summary>
    public enum NotifyFlags
    {
        Normal,

        Error,

        Critical,

        Exception,

        Bsod
    }
}
