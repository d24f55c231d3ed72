namespace MCRTimeline.Services
{
    /// <summary>
    /// States of the application in the order it goes through them.
    /// </summary>
    public enum ApplicationState
    {
        Starting = 0,
        Running
    }
}
