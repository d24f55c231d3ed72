namespace MultiCameraReview.Controls.Components
{
    /// <summary>
    /// State of the players: Data while playing, Pause while paused.
    /// </summary>
    public enum PlayerState
    {
        None,
        Data,
        Pause
    }
}
