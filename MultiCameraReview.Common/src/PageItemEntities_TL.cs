namespace MultiCameraReview.Common
{
    /// <summary>
    /// Defines the <see cref="ConfigFileRootGeneralSetting" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootGeneralSetting
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the CacheSize
        /// </summary>
        public int CacheSize { get; set; }

        /// <summary>
        /// Gets or sets the ConfigFilePath
        /// </summary>
        public string ConfigFilePath { get; set; }

        /// <summary>
        /// Gets or sets the LogFilePath
        /// </summary>
        public string LogFilePath { get; set; }

        /// <summary>
        /// Gets or sets the EdlFilePath
        /// </summary>
        public ConfigFileRootGeneralSettingEdlFilePath EdlFilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the HiRes
        /// </summary>
        public bool HiRes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ClipHisOnTL
        /// </summary>
        public bool ClipHisOnTL { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootGeneralSettingEdlFilePath" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootGeneralSettingEdlFilePath
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the Valid
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public string Value { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootModeSetting" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootModeSetting
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the HighLight
        /// </summary>
        public ConfigFileRootModeSettingHighLight HighLight { get; set; }

        /// <summary>
        /// Gets or sets the RePlay
        /// </summary>
        public ConfigFileRootModeSettingRePlay RePlay { get; set; }

        /// <summary>
        /// Gets or sets the SyncReplay
        /// </summary>
        public ConfigFileRootModeSettingSyncReplay SyncReplay { get; set; }

        /// <summary>
        /// Gets or sets the StandAlone
        /// </summary>
        public ConfigFileRootModeSettingStandAlone StandAlone { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootModeSettingHighLight" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootModeSettingHighLight
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the MakeLocal
        /// </summary>
        public bool MakeLocal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Valid
        /// </summary>
        public bool Valid { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootModeSettingRePlay" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootModeSettingRePlay
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the Valid
        /// </summary>
        public bool Valid { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootModeSettingStandAlone" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootModeSettingStandAlone
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the Valid
        /// </summary>
        public bool Valid { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootModeSettingSyncReplay" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootModeSettingSyncReplay
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the Transitions
        /// </summary>
        public string Transitions { get; set; }

        /// <summary>
        /// Gets or sets the Duration
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Valid
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// Mode-level setting for automatically loading to PGM during sync replay.
        /// </summary>
        public MultiCameraReview.Core.Helper.LoadToPGM LoadToPGM { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootServerConnSetting" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootServerConnSetting
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the AttachedServer
        /// </summary>
        public ConfigFileRootServerConnSettingAttachedServer AttachedServer { get; set; }

        /// <summary>
        /// Gets or sets the ClipDestination
        /// </summary>
        public ConfigFileRootServerConnSettingClipDestination ClipDestination { get; set; }

        /// <summary>
        /// Gets or sets the PlayListDestination
        /// </summary>
        public ConfigFileRootServerConnSettingPlayListDestination PlayListDestination { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootServerConnSettingAttachedServer" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootServerConnSettingAttachedServer
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the ServerID
        /// </summary>
        public int ServerID { get; set; }

        /// <summary>
        /// Gets or sets the ServerName
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the Remote
        /// </summary>
        public string Remote { get; set; }

        /// <summary>
        /// Gets or sets the RemoteID
        /// </summary>
        public int RemoteID { get; set; }

        /// <summary>
        /// Gets or sets the ServerMtpcIp
        /// </summary>
        public string ServerMtpcIp { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Defines the BuildServerName.
        /// </summary>
        /// <returns>服务器名称。</returns>
        public string BuildServerName()
        {
            // Null is treated as empty, and surrounding whitespace is removed before the emptiness
            // check.
            string name = (this.ServerName ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(name))
            {
                // Falls back to the numeric ID, so a server named "  " with ID 3 builds the name
                // "3".
                name = this.ServerID.ToString();
            }

            // Never returns null or an empty string.
            return name;
        }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootServerConnSettingClipDestination" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootServerConnSettingClipDestination
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the Page
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Gets or sets the Bank
        /// </summary>
        public int Bank { get; set; }
        #endregion
    }

    /// <summary>
    /// Defines the <see cref="ConfigFileRootServerConnSettingPlayListDestination" />
    /// </summary>
    [System.Serializable]
    public class ConfigFileRootServerConnSettingPlayListDestination
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the Page
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Gets or sets the Bank
        /// </summary>
        public int Bank { get; set; }
        #endregion
    }
}
