namespace MultiCameraReview.Common
{
    using MultiCameraReview.Core;
    using MultiCameraReview.Core.Core;
    using MultiCameraReview.Core.Helper;

    /// <summary>
    /// Session manager (interface for Client-side view model, window and Control Dialog Manager)
    /// </summary>
    public interface ISessionManager
    {
        /// <summary>
        /// Gets/Sets the preferred player configuration
        /// </summary>
        PlayerConfiguration PlayerConfigurationImported { get; set; }

        /// <summary>
        /// Flushes the current session.
        /// </summary>
        void FlushSession();


        #region  SoftWare Player
        bool GetSoftwarePlayerEnabled();


        void SetSoftwarePlayerEnabled(bool value);



        #endregion SoftWare Player

        #region Preview player

        /// <summary>
        /// Gets the Preview player to be displayed or not.
        /// </summary>
        /// <returns>True if the preview player should be displayed, otherwise false.</returns>
        bool GetPreviewPlayerEnabled();

        /// <summary>
        /// Full-screen state is stored apart from the enabled flag, and each has its own Update
        /// method below.
        /// </summary>
        bool GetPreviewPlayerFullScreenEnabled();

        double GetPreviewPlayerLastWidth();

        double GetPreviewPlayerLastHeight();

        double GetPreviewPlayerLastLeftPosition();

        double GetPreviewPlayerLastTopPosition();

        /// <summary>
        /// Updates the preview player. set display or hide
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        void UpdatePreviewPlayerEnabled(bool value);

        void UpdatePreviewPlayerLastWidth(double width);

        void UpdatePreviewPlayerLastHeight(double height);

        void UpdatePreviewPlayerLastLeftPosition(double leftPosition);

        void UpdatePreviewPlayerLastTopPosition(double topPosition);

        /// <summary>
        /// Updates the displaying of preview player in 'FULL SCREEN' mode.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        void UpdatePreviewPlayerFullScreenEnabled(bool value);
        #endregion

        #region Server Setting

        /// <summary>
        /// Returns a uint, the same id type IServerManager uses for servers.
        /// </summary>
        uint GetAttachedRemote();

        ConfigFileRootServerConnSettingAttachedServer GetAttachedServer();

        ConfigFileRootServerConnSettingClipDestination GetClipDestination();

        /// <summary>
        /// Gets a current mode.
        /// </summary>
        /// <returns>The current mode</returns>
        ModeType GetCurrentMode();

        ConfigFileRootServerConnSettingPlayListDestination GetPlstDestination();

        void LoadNewSession(bool isGetChanelInfo);
        /// <summary>
        /// Unlike LoadNewSession, this returns bool, so the caller can detect a failed load.
        /// </summary>
        bool LoadLastSession();

        void LoadConfigFile();

        /// <summary>
        /// Reports success as bool. Check it before relying on the stored session.
        /// </summary>
        bool SetLastSession();

        bool ExistAttachedServer();

        void ClearAttachedServer();
        /// <summary>
        /// Has three states: besides OffLine and OnLine, ServerMode has None (-1), which callers
        /// must handle. IsOnline gives only two.
        /// </summary>
        ServerMode ModeStatus();
        void SetAttachedServer(ConfigFileRootServerConnSettingAttachedServer stServer);

        void UpdateControlledChannelConfiguration();

        void SetClipDestination(ConfigFileRootServerConnSettingClipDestination stclipdes);

        /// <summary>
        /// Takes a ModeType, not a ServerMode, so this mode is set independently of the online
        /// state given to SetOnLine.
        /// </summary>
        void SetCurrentMode(ModeType mode);

        void SetOnLine(bool bOnLine);

        bool IsOnline();

        void SetPlstDestination(ConfigFileRootServerConnSettingPlayListDestination stplstdes);
        #endregion




        #region Server options

        /// <summary>
        /// Sets the Transition type.
        /// </summary>
        /// <param name="transitionTypes">transitionTypes to set</param>

        void SetTransitionTypes(TransitionTypes transitionTypes);

        /// <summary>
        /// Sets the Transition duration.
        /// </summary>
        /// <param name="timeCode">timeCode to set</param>
        void SetTransitionDuration(TransitionDuration timeCode);

        /// <summary>
        /// Gets the current Transition type.
        /// </summary>
        /// <returns>The current Transition type</returns>
        TransitionTypes GetCurrentTransitionTypes();

        /// <summary>
        /// Gets the current Transition duration.
        /// </summary>
        /// <returns>The current Transition duration</returns>
        TransitionDuration GetCurrentTransitionDuration();

        /// <summary>
        /// Gets the current SyncReplaymode transition config.
        /// </summary>
        /// <returns>SyncReplaymode setting</returns>
        SyncReplayModeTransitionConfig GetCurrentTransitionConfig();

        /// <summary>
        /// The duration is a ushort, so it ranges from 0 to 65535.
        /// </summary>
        ushort TransitionVideoFxDur();

        void RestoreDestination();

        #endregion

        #region Client options

        void UpdateDisplayServerName(bool value);

        bool GetDisplayServerName();

        void UpdateAddKwdOnClip(bool addKwdOnClip);

        bool GetAddKwdOnClip();

        void UpdateAddKwdOnMark(bool addKwdOnMark);

        bool GetAddKwdOnMark();

        AutoClipTemplate GetAutoClipNaming();
        void UpdateAutoClipNaming(AutoClipTemplate clipNaming);
        void UpdateDefaultResolution(string defaultResolution);
        void UpdateLoadToPGM(LoadToPGM value);

        LoadToPGM GetAutomaticLoadToPGM();
        bool GetAutomaticArchive();
        string GetDefaultResolution();
        /// <summary>
        /// Page and bank are bytes (0 to 255). The server id below is a uint, like the one
        /// GetAttachedRemote returns.
        /// </summary>
        byte GetDefaultClipGridPage();
        byte GetDefaultClipGridBank();
        uint GetDefaultClipGridServerId();
        double GetDefaultClipGridScrollBarPosition();

        void SetAutomaticArchive(bool value);
        void SetDefaultResolution(string value);
        void SetAutoClipNaming(AutoClipTemplate value);
        void SetAutomaticLoadToPGM(LoadToPGM value);
        void SetAddKwdOnMark(bool value);
        void SetAddKwdOnClip(bool value);
        void SetDisplayServerName(bool value);
        void SetDefaultClipGridBank(byte value);
        void SetDefaultClipGridPage(byte value);
        void SetDefaultClipGridServerId(uint value);
        /// <summary>
        /// Setter for the value read by GetDefaultClipGridScrollBarPosition; both use double.
        /// </summary>
        void SetDefaultCipGridScrollBarPosition(double value);
        #endregion
        bool Exist();

        string CreateSessionFileTime();


        bool SessionIsNull();
    }
}
