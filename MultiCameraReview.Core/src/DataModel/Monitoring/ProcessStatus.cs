namespace MultiCameraReview.DataModel.Monitoring
{
    /// <summary>
    /// Same values as the native ANL_PROCESSSTATUS; RUNNING and EXITED are the native names.
    /// </summary>
    public enum ProcessStatus
    {
        Start = 0,
        Stop = 1,
        RUNNING = Start,
        EXITED = Stop
    }
}
