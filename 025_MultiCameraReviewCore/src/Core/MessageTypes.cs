namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// RemoteStatus is zero and therefore the default value.
    /// </summary>
    public enum MessageTypes
    {
        RemoteStatus,
        GeneralInfo,
        ClipCreation,
    }
}
