namespace MultiCameraReview.Controls.Convertor
{
    /// <summary>
    /// How a measured frame rate compares to the rate of its video standard.
    /// </summary>
    public enum FrameRateStatus
    {
        None,
        Valid,
        Warning,
        Error
    }
}
