namespace Xviewer
{
    /// <summary>
    /// How the video view is sized: to the window or to the screen.
    /// </summary>
    public enum DisplayMode
    {
        Unknown,
        FitToWindow,
        FitToScreen
    }
}
