namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// The levels are numbered in sequence; the destinations from Log on are bit flags. Normal is the default.
    /// </summary>
    public enum NotifyFlags
    {
        Normal,

        Error,

        Critical,

        Exception,

        Bsod,

        // Where a notification goes, combined with |, as MultiCameraReview.Common sends them.
        Log = 0x10,
        Lalog = 0x20,
        Local = 0x40,
        Mcr = 0x80,
        Popup = 0x100,
        BringIfFormer = 0x200,
        ShowStatusBarMsg = 0x400,
        None = Normal,
        STATUS_BAR_NOTIFY = ShowStatusBarMsg,
        POPUP_NOTIFY = Popup
    }
}
