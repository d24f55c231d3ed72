namespace MultiCameraReview.Common
{
    /// <summary>
    /// Stop status
    /// </summary>
    public enum StopStates
    {
        Start,

        Success,

        Failed
    }
}
