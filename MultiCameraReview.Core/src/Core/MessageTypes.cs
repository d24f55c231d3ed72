/*
 * Message categories with aliases: ErrorMessage equals Error, and Information and TYPE_INFORMATION
 * equal GeneralInfo.
 */
namespace MultiCameraReview.Core.Core
{
    public enum MessageTypes
    {
        RemoteStatus,
        GeneralInfo,
        ClipCreation,
        Warning,
        Error,
        ErrorMessage = Error,
        Information = GeneralInfo,
        TYPE_INFORMATION = GeneralInfo,
    }
}
