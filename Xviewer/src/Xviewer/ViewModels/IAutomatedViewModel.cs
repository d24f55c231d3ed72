namespace Xviewer
{
    using System;

    /// <summary>
    /// What the automation server drives (implemented by PlayerNavigationViewModel).
    /// </summary>
    public interface IAutomatedViewModel
    {
        string Caption { get; set; }
        void SetServerUpAndRunningLevel(AutomationServerState level);
        void ExecuteOpenFileCommand(object param);
        void ExecuteCloseFileCommand();
        void ExecutePlayPauseButtonDownCommand(EventArgs param);
        void ExecuteGoToStartCommand();
        void ExecuteGoToEndCommand();
        void ExecuteFastRewindCommand();
        void ExecuteFastForwardCommand();
        void ExecutePreviousFrameCommand();
        void ExecuteNextFrameCommand();
        void ExecuteBackToLiveCommand();
        string GetDuration();
        string GetRemainingDuration();
        bool IsTOD { set; }
        bool IsUser { set; }
        bool IsLegacy { set; }
    }
}
