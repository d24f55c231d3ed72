namespace MCRTimeline.Services
{
    /// <summary>
    /// The state the application has reached; SessionManager writes the player, storyboard and
    /// timeline sessions only once it is Running.
    /// </summary>
    public static class ApplicationSession
    {
        public static ApplicationState RealTimeApplicationState { get; set; }
    }
}
