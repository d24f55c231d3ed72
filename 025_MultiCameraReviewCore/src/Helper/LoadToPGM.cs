namespace MultiCameraReview.Core.Helper
{
    /// <summary>
    /// Disabled is set to 3, so the value 2 names no member.
    /// </summary>
    public enum LoadToPGM
    {
        Automatic,
        Manual,
        Disabled = 3,
    }
}
