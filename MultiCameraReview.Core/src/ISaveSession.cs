namespace MultiCameraReview.Core
{
    /// <summary>
    /// Saves a session and answers before unloading with true, false or null.
    /// </summary>
    public interface ISaveSession
    {
        void SaveSession();

        bool? BeforUnLoad();
    }
}
