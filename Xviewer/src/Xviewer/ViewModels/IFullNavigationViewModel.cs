namespace Xviewer
{
    using TORBETOR.SoftwarePlayer.Api.Enums;

    /// <summary>
    /// Navigation state the main view model and the window manager read and set (implemented by
    /// PlayerNavigationViewModel).
    /// </summary>
    public interface IFullNavigationViewModel : INavigationViewModel
    {
        bool IsTOD { get; set; }
        bool IsLegacy { get; set; }
        bool IsUser { get; set; }
        bool IsPrimary { get; set; }
        bool IsSSM { get; set; }
        ulong MarkInTc { get; set; }
        ulong MarkOutTc { get; set; }
        bool MarkersVisible { get; set; }
        bool ShortInOutSettersVisible { get; set; }
        VideoTimecodeKind TimecodeKind { get; set; }
        string GoToTimeCode { get; set; }
    }
}
