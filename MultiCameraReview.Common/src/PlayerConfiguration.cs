namespace MultiCameraReview.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core.Attributes;
    using MultiCameraReview.Core.Core;
    using MultiCameraReview.Core.Extentions;
    using MultiCameraReview.Core.MediaToolKit.FrameRender;
    using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;
    using MultiCameraReview.Core.ShortCut;
    using Lib.Base.Extensions;


    /// <summary>
    /// 播放器配置。
    /// Player configuratiom.
    /// </summary>
    [Serializable]
    [XmlRoot("PlayerConfig")]
    public class PlayerConfiguration
    {
        /// <summary>
        /// Exactly one camera entry across all pages must match for IsSingleMapping to be true.
        /// </summary>
        private readonly int SingleMapping = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerConfiguration"/> class.
        /// 实例化<see cref="PlayerConfiguration"/>类。
        /// </summary>
        public PlayerConfiguration()
        {
            this.Pages = new List<PlayerConfigurationPage>();
            // Default of 42, used when the XML omits MaxDownloadRecorder.
            this.MaxSurportRecorder = 42;
        }

        /// <summary>
        /// Each page serializes as a repeated Configuration element directly under PlayerConfig.
        /// </summary>
        [XmlElement("Configuration")]
        public List<PlayerConfigurationPage> Pages { get; set; }

        [XmlAttribute]
        public int ChannelNum { get; set; }

        [XmlAttribute]
        public int EnableNum { get; set; }

        /// <summary>
        /// Gets or sets the 最大支持Record。
        /// </summary>
        [XmlAttribute("MaxDownloadRecorder")]
        public int MaxSurportRecorder { get; set; }

        /// <summary>
        /// 获取配置信息的拷贝。
        /// Get a copy of the configuration.
        /// </summary>
        /// <returns>
        /// The <see cref="PlayerConfiguration"/>.
        /// A copy instance of the current <see cref="PlayerConfiguration"/>.
        /// </returns>
        public PlayerConfiguration CopySettings()
        {
            // Deep copy through an XML round trip, so members marked XmlIgnore, such as
            // ShortGesture, are not copied.
            return this.ToXml<PlayerConfiguration>().ToObjectFromXml<PlayerConfiguration>();
        }

        /// <summary>
        /// 适配配置信息。
        /// Modify the configuration object based on the actual value.
        /// </summary>
        public void FixConfigLayout()
        {
            // Only page two is resized to fit the number of enabled channels; nothing changes if
            // that page is missing.
            var tab2 = this.GetConfiguration(Message.PageType.PageTwo);
            if (tab2 == null)
            {
                return;
            }

            // Fewer than 26 enabled channels use a 3 by 3 grid.
            if (this.EnableNum < 26)
            {
                // 3X3
                tab2.RowCount = 3;
                tab2.ColumnCount = 3;
                tab2.ConfigType = LayoutConfigTypes.LayOut3P3;
                return;
            }

            // 26 through 28 enabled channels use 4 rows by 3 columns.
            if (this.EnableNum < 29 && this.EnableNum > 25)
            {
                // 4X3
                tab2.RowCount = 4;
                tab2.ColumnCount = 3;
                tab2.ConfigType = LayoutConfigTypes.LayOut4P3;
                return;
            }

            // 4X4
            tab2.RowCount = 4;
            tab2.ColumnCount = 4;
            tab2.ConfigType = LayoutConfigTypes.LayOut4P4;
            return;
        }

        /// <summary>
        /// Get configuration information based on page identity.
        /// 从指定的page返回configuration.
        /// </summary>
        /// <param name="pageTwo">
        ///  page 标识。
        ///  The specified Page id.
        /// </param>
        /// <returns>
        /// The <see cref="PlayerConfigurationPage"/>.
        /// The specified configuration from the specified Page.
        /// </returns>
        public PlayerConfigurationPage GetConfiguration(MultiCameraReview.Common.Message.PageType pageTwo)
        {
            // Returns the first page with the matching PageType, or null if none matches.
            return this.Pages.Find(o => o.PageIndex == pageTwo);
        }

        /// <summary>
        /// Get the configuration based on identity information.
        /// 获取配置的pagine根据identity 信息。
        /// </summary>
        /// <param name="indentity">
        /// The id.
        /// id
        /// </param>
        /// <returns>
        /// The <see cref="PlayerConfigurationCameraInfo"/>.
        /// 拥有identity属性的配置。
        /// </returns>
        public PlayerConfigurationCameraInfo GetCameraInfo(string indentity)
        {
            // Searches pages in order and returns the first camera with that identity, or null; a
            // null identity argument throws.
            return this.Pages.Select(page => page.CameraInfo.FirstOrDefault(o => o.Indentity == indentity.ToString())).FirstOrDefault(find => find != null);
        }

        /// <summary>
        /// The IsSingleMapping.
        /// </summary>
        /// <param name="serverId">
        /// The serverId.
        /// </param>
        /// <param name="channelId">
        /// The channelId.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsSingleMapping(int serverId, int channelId)
        {
            // Counts matches over every page, so the same server and channel placed on two pages
            // is not a single mapping.
            return this.Pages.SelectMany(page => page.CameraInfo.FindAll(o => o.ChannelID == channelId && o.ServerID == serverId)).Count() == this.SingleMapping;
        }
    }

    /// <summary>
    /// The PlayerConfigurationCameraInfo.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("ServerID={ServerID} ServerName={ServerName} ChannelID={ChannelID} ChannelName={ChannelName} Enable={Enable} IsSelected={IsSelected}")]  
    public class PlayerConfigurationCameraInfo
    {
        /// <summary>
        /// 远程是否已经中断。
        /// </summary>
        [XmlAttribute("Disconnected")]
        private bool _disconnected;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerConfigurationCameraInfo"/> class.
        /// </summary>
        public PlayerConfigurationCameraInfo()
        {
            // Created here because the property is XmlIgnore and deserialization never fills it.
            this.StoryBoradIndex = new System.Collections.ObjectModel.ObservableCollection<int>();
        }

        /// <summary>
        /// 获取或设置. PageIndex.
        /// </summary>
        [XmlAttribute("PageIndex")]
        public int PageIndex { get; set; }
           
        /// <summary>
        /// 获取或设置索引。
        /// </summary>
        [XmlAttribute("Index")]
        public int Index { get; set; }

        /// <summary>
        /// 设置成zoom状态.
        /// </summary>
        [XmlAttribute("IsZoomed")]
        public bool IsZoomed { get; set; }

        /// <summary>
        /// 获取或设置Enable.
        /// 有效
        /// </summary>
        [XmlAttribute("Enable")]
        public bool Enable { get; set; }

        /// <summary>
        /// 远程是否已经中断。
        /// </summary>
        public bool Disconnected
        {
            get
            {
                return this._disconnected;
            }

            set
            {
                // The backing field carries an XmlAttribute, but XmlSerializer only handles public
                // members, so this flag is not persisted.
                this._disconnected = value;
            }
        }

        /// <summary>
        /// 设备服务器IP
        /// </summary>
        [XmlAttribute("Address")]
        public string ServerIP { get; set; }

        /// <summary>
        /// 设备服务器的名称
        /// </summary>
        [XmlAttribute("Name")]
        public string ServerName { get; set; }

        /// <summary>
        /// 获取或设置服务器ID.
        /// </summary>
        [XmlAttribute("ID")]
        public int ServerID { get; set; }

        /// <summary>
        /// 路数名称
        /// </summary>
        [XmlAttribute("Train")]
        public string TrainID { get; set; }

        /// <summary>
        /// 通道名称
        /// </summary>
        [XmlAttribute("ChannelName")]
        public string ChannelName { get; set; }

        /// <summary>
        /// 通道ID
        /// </summary>
        [XmlAttribute("ChannelID")]
        public int ChannelID { get; set; }

        /// <summary>
        /// 区域ID
        /// </summary>
        [XmlAttribute("Field")]
        public double FieldID { get; set; }

        /// <summary>
        /// 启用慢放
        /// </summary>
        [XmlAttribute("SuperSlowMotion")]
        public SuperSlowMotions SuperSlowMotion { get; set; }

        /// <summary>
        /// 下垫图名字
        /// </summary>
        [XmlAttribute("BrushType")]
        public BorderTypes BrushType { get; set; }

        /// <summary>
        /// The selection state is saved with the layout.
        /// </summary>
        [XmlAttribute("IsSelected")]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the identity.
        /// </summary>
        [XmlAttribute("Identity")]
        public string Indentity { get; set; }

        /// <summary>
        /// Gets or sets 上垫图序号。
        /// </summary>
        [XmlIgnore]
        public System.Collections.ObjectModel.ObservableCollection<int> StoryBoradIndex { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        public long TimeStamp { get; set; }

        /// <summary>
        /// 单路缩放参数。
        /// </summary>
        [XmlElement("ZoomRefrence")]
        public LayoutCheckResult ZoomRefrence { get; set; }
    }

    /// <summary>
    /// Player configuration page（or tab）.
    /// 播放器配置页（或者窗口）
    /// </summary>
    [Serializable]
    public class PlayerConfigurationPage
    {
        private string _pageDisplay;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerConfigurationPage"/> class.
        /// 实例化<see cref="PlayerConfigurationPage"/>的类。
        /// </summary>
        public PlayerConfigurationPage()
        {
            this.CameraInfo = new List<PlayerConfigurationCameraInfo>();
        }

        /// <summary>
        /// Gets or sets the CameraInfo.
        /// 获取或者设置摄像机信息。
        /// </summary>
        [XmlElement("CameraInfo")]
        public List<PlayerConfigurationCameraInfo> CameraInfo { get; set; }

        private LayoutConfigTypes _configType;
        [XmlAttribute("LayoutInfo")]
        public LayoutConfigTypes ConfigType
        {
            get
            {
                return this._configType;
            }
            set
            {
                // Changing the layout type does not recompute rows or columns; AdapterData does
                // that.
                if (this._configType == value)
                {
                    return;
                }
                this._configType = value;
            }
        }

        private MultiCameraReview.Common.Message.PageType _pageIndex = MultiCameraReview.Common.Message.PageType.PageNone;
        /// <summary>
        /// Gets or sets the 页面标识。
        /// Gets or sets PageIndex.
        /// </summary>
        [XmlAttribute("PageInfo")]
        public MultiCameraReview.Common.Message.PageType PageIndex
        {
            get
            {
                return this._pageIndex;
            }

            set
            {
                if (this._pageIndex == value)
                {
                    return;
                }

                // The page shortcut is taken from the page type's ShortKeyMapping attribute; if
                // that mapping is disabled, ShortGesture keeps its previous value.
                this._pageIndex = value;
                // A PageType value without the attribute would make pageTabMapping null and throw
                // on the next line.
                var pageTabMapping = value.GetCustormAttribute<ShortKeyMappingAttribute>();
                if (pageTabMapping.IsEnabled)
                {
                    this.ShortGesture = pageTabMapping.KeyGesture;
                }
            }
        }

        /// <summary>
        /// Gets or sets the 行数量。
        /// Gets or sets RowCount.
        /// </summary>
        [XmlAttribute("Row")]
        public int RowCount { get; set; }

        /// <summary>
        /// Gets or sets ColumnCount.
        /// 列数量。
        /// </summary>
        [XmlAttribute("Column")]
        public int ColumnCount { get; set; }

        /// <summary>
        /// Gets or sets the PageDisplay.
        /// 页面名称。
        /// </summary>
        [XmlAttribute("Display")]
        public string PageDisplay
        {
            get
            {
                return this._pageDisplay;
            }

            set
            {
                this._pageDisplay = value;
            }
        }

        /// <summary>
        /// Gets the 页签快捷键。
        /// Gets the short cut for this page type.
        /// </summary>
        [XmlIgnore]
        public McrKeyGesture ShortGesture { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is empty.
        /// 是否为空。
        /// </summary>
        [XmlIgnore]
        public bool IsEmpty
        {
            get
            {
                // A page with no cameras, or only disabled ones, counts as empty.
                if (this.CameraInfo.Any())
                {
                    return this.CameraInfo.All(o => o.Enable == false);
                }

                return true;
            }
        }

        /// <summary>
        /// Defines the AdapterData.
        /// 适配数据。
        /// </summary>
        public void AdapterData()
        {
            // Layout types without a Paramter attribute leave RowCount and ColumnCount unchanged.
            var parameter = this.ConfigType.GetEnumCustermAttribute<ParamterAttribute>();
            if (parameter != null)
            {
                this.RowCount = parameter.Rows;
                this.ColumnCount = parameter.Columns;
            }
        }
    }
}
