namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// Sent by ScreenHelper when the display settings (screens, resolution) change.
    /// </summary>
    public class DisplaySettingsMessage
    {
    }
}
