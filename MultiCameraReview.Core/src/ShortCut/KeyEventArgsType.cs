namespace MultiCameraReview.Core.ShortCut
{
    /// <summary>
    /// Whether a key event was a release or a press.
    /// </summary>
    public enum KeyEventArgsType
    {
        Up,
        Down,
    }
}
