namespace TORBETOR.SoftwarePlayer.Provider
{
    /// <summary>
    /// Playing states of the native player, as MMEPlayerWrapper.PlayerState (STATE_STOP 0 to
    /// STATE_PLAYREVERSE 5): VPS_MAX is one past the last of them.
    /// </summary>
    public enum VideoPlayingState
    {
        VPS_MAX = 6
    }
}
