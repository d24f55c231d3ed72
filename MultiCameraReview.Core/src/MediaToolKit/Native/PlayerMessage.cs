namespace MultiCameraReview.Core.MediaToolKit.Native
{
    /// <summary>
    /// A single player message code, KeyFrame, with the value 1153.
    /// </summary>
    public enum PlayerMessage
    {
        KeyFrame = 1153,
    }
}
