namespace MultiCameraReview.Core.Helper
{
    /// <summary>
    /// Disabled is set to 3 and Play to 2.
    /// </summary>
    public enum LoadToPGM
    {
        Automatic,
        Manual,
        Play = 2,
        Disabled = 3,
        PGM = Automatic,
        DISABLED = Disabled,
    }
}
