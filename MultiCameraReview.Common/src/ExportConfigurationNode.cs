namespace MultiCameraReview.Common
{
    using GalaSoft.MvvmLight;
    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core.Core;

    using MultiCameraReview.Common.ImportExport;


    /// <summary>
    /// Defines the <see cref="ExportConfigurationNode" />
    /// </summary>
    public class ExportConfigurationNode
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportConfigurationNode"/> class.
        /// </summary>
        public ExportConfigurationNode()
        {
            // Defaults for nodes that omit these values: the software player is hidden and the
            // resolution is "LoRes".
            this.SoftwarePlayerVisible = false;
            this.DefaultResolution = "LoRes";
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the OnlineMode
        /// </summary>
        public bool OnlineMode { get; set; }

        /// <summary>
        /// Gets or sets the AttachedServer
        /// </summary>
        public ExportAttachedServer AttachedServer { get; set; }

        /// <summary>
        /// Gets or sets the ClipDestination
        /// </summary>
        public ConfigFileRootServerConnSettingClipDestination ClipDestination { get; set; }

        /// <summary>
        /// Gets or sets the PlaylistDestination
        /// </summary>
        public ConfigFileRootServerConnSettingPlayListDestination PlaylistDestination { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DisplayServerName
        /// </summary>
        public bool DisplayServerName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the AddKwdOnClip
        /// </summary>
        public bool AddKwdOnClip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the AddKwdOnMark
        /// </summary>
        public bool AddKwdOnMark { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the AutomaticArchive
        /// </summary>
        public bool AutomaticArchive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the SoftwarePlayerVisible
        /// </summary>
        public bool SoftwarePlayerVisible { get; set; }

        /// <summary>
        /// Gets or sets the DefaultResolution
        /// </summary>
        public string DefaultResolution { get; set; }

        /// <summary>
        /// Gets or sets the AutomaticLoadToPgm
        /// </summary>
        public MultiCameraReview.Core.Helper.LoadToPGM AutomaticLoadToPgm { get; set; }

        /// <summary>
        /// Gets or sets the AutoClipNaming
        /// </summary>
        public AutoClipTemplate AutoClipNaming { get; set; }

        /// <summary>
        /// Gets or sets the SmartReplayConfiguration
        /// </summary>
        public ExportSmartReplayConfiguration SmartReplayConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the ClipGridConfiguration
        /// </summary>
        public ExportClipGridConfiguration ClipGridConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the ModeType
        /// </summary>
        public ModeType ModeType { get; set; }

        /// <summary>
        /// Gets or sets the PlayerConfiguration
        /// </summary>
        public ExportPlayerConfiguration PlayerConfiguration { get; set; }
        #endregion
    }
}
