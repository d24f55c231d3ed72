namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// The control button whose visual state a CommandChangeButtonVisualState changes.
    /// </summary>
    public enum ControlButtonTypes
    {
    }
}
