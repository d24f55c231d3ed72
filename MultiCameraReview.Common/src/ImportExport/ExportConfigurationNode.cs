/*
 * Root of the exported session file, written and read with XmlSerializer.
 * ExportService.BuildExportConfiguration fills it from SessionManager. Import validates the file
 * against a schema, deserializes it into this type and hands it to ImportToSession. OnlineMode
 * decides how much is read back: the server, destinations, smart replay, archiving, naming,
 * keyword and clip grid settings are restored only when it is true.
 */
using System.Xml.Serialization;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;
using ObroRen;

namespace MultiCameraReview.Common.ImportExport
{
    /// <summary>
    /// XmlInclude registers these types with the serializer built for this root, so they are known
    /// when the tree is written or read.
    /// </summary>
    [XmlInclude(typeof(ExportPlayerConfiguration))]
    [XmlInclude(typeof(ExportCameraInfo))]
    [XmlInclude(typeof(ExportLayoutConfiguration))]
    [XmlInclude(typeof(LAL_ActRole))]
    [XmlInclude(typeof(LAL_AudioFormat))]
    [XmlInclude(typeof(LAL_ChannelState))]
    [XmlInclude(typeof(LAL_DigitalProtocol))]
    [XmlInclude(typeof(LAL_ERRORCODE_E))]
    [XmlInclude(typeof(LAL_EventDetectState))]
    [XmlInclude(typeof(LAL_MARKSTATE))]
    [XmlInclude(typeof(LAL_PLAYMODE))]
    [XmlInclude(typeof(LAL_RESOLUTION))]
    [XmlInclude(typeof(LAL_TIMECODE_STANDARD))]
    [XmlInclude(typeof(LAL_VIDEOCODINGFORMAT))]
    [XmlInclude(typeof(LAL_CHANNELTYPE))]
    [XmlInclude(typeof(ExportClipGridConfiguration))]
    [XmlInclude(typeof(ExportAttachedServer))]
    [XmlInclude(typeof(ExportSmartReplayConfiguration))]
    [XmlRoot("ExportConfigurationNode")]
    public class ExportConfigurationNode
    {
        #region Constructors

        /// <summary>
        /// XmlSerializer calls this constructor before reading, so a file without these two
        /// elements keeps these defaults.
        /// </summary>
        public ExportConfigurationNode()
        {
            this.SoftwarePlayerVisible = false;
            this.DefaultResolution = "LoRes";
        }
        #endregion

        #region Settings Prperties
        /// <summary>
        /// On import, false skips every online-only setting, AttachedServer included, so the -1 ids
        /// written for an offline session are never read back.
        /// </summary>
        [XmlElement("OnlineMode")]
        public bool OnlineMode { get; set; }

        #region Server info

        /// <summary>
        /// Server is attached or not
        /// </summary> 
        [XmlElement("ExportAttachedServer")]
        public ExportAttachedServer AttachedServer { get; set; }

        #endregion Server info

        #region SmartReplay Configuration
        /// <summary>
        /// Import takes the transition duration and type from here. It takes the load-to-PGM
        /// setting from AutomaticLoadToPgm instead; both are written from the same SessionManager
        /// value.
        /// </summary>
        [XmlElement("ExportSmartReplayConfiguration")]
        public ExportSmartReplayConfiguration SmartReplayConfiguration { get; set; }
        #endregion SmartReplayConfiguration

        #region ClipGrid Configuration
        /// <summary>
        /// Read back only in online mode. If the element is missing there, the null property makes
        /// the import fail.
        /// </summary>
        [XmlElement("ExportClipGridConfiguration")]
        public ExportClipGridConfiguration ClipGridConfiguration { get; set; }
        #endregion ClipGrid Configuration

        #region Settings info

        /// <summary>
        /// Clip destination
        /// </summary> 
        [XmlElement("ClipDestination")]
        public ConfigFileRootServerConnSettingClipDestination ClipDestination { get; set; }

        /// <summary>
        /// Playlist destination
        /// </summary> 
        [XmlElement("PlaylistDestination")]
        public ConfigFileRootServerConnSettingPlayListDestination PlaylistDestination { get; set; }

        /// <summary>
        /// Display server name
        /// </summary> 
        [XmlElement("DisplayServerName")]
        public bool DisplayServerName { get; set; }

        /// <summary>
        /// Whether a clip is archived when created
        /// </summary> 
        [XmlElement("AutomaticArchive")]
        public bool AutomaticArchive { get; set; }

        /// <summary>
        /// Mark Keyword Enabled
        /// </summary>
        [XmlElement("AddKwdOnMark")]
        public bool AddKwdOnMark { get; set; }

        /// <summary>
        /// Clip Keyword Enabled
        /// </summary>
        [XmlElement("AddKwdOnClip")]
        public bool AddKwdOnClip { get; set; }

        /// <summary>
        /// Event-to-Edit Setting
        /// -----
        /// By default, marks create a clip 
        /// prior (in time) to the mark
        /// </summary> 
        [XmlElement("AutoClipNaming")]
        public AutoClipTemplate AutoClipNaming { get; set; }

        /// <summary>
        /// 模式类型（最后一次修改模式类型）
        /// </summary>
        [XmlElement("ModeType")]
        public ModeType ModeType { get; set; }

        /// <summary>
        /// 指派最后的播放器设置
        /// </summary>
        [XmlElement("PlayerConfiguration")]
        public ExportPlayerConfiguration PlayerConfiguration { get; set; }

        /// <summary>
        /// 默认解析方式
        /// </summary>
        [XmlElement("DefaultResolution")]
        public string DefaultResolution { get; set; }

        /// <summary>
        /// 是否将片头里的自动上软终端的属性导出
        /// </summary>
        [XmlElement("SoftwarePlayerVisible")]
        public bool SoftwarePlayerVisible { get; set; }

        /// <summary>
        /// 将自动上PGM的属性导出
        /// </summary>
        [XmlElement("ExportAutomaticLoadToPGM")]
        public LoadToPGM AutomaticLoadToPgm { get; set; }
        #endregion Settings info
        #endregion Settings Properties
    }
}
