namespace MultiCameraReview.DataModel.Message
{
    /// <summary>
    /// The software player was switched on (State true) or off.
    /// </summary>
    public class SoftwarePlayerEnabledChanged
    {
        public SoftwarePlayerEnabledChanged(bool state)
        {
            State = state;
        }

        public bool State { get; private set; }
    }
}
