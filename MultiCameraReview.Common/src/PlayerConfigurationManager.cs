/*
 * Keeps the player's camera-page layout and decides which recorder channels are mapped to which
 * slot on each page. Three configuration objects share the state: the live CameraSetting, an
 * editing clone, and a backup used for rollback. GetCurrentCameraConfig picks between them, so
 * edits land in the clone while editing is open and in the live setting otherwise. Every change to
 * the mappings is followed by SetAssociatedServer, which rebuilds the server-to-channel cache that
 * the recorder limit checks rely on, and the recorder basket held by
 * PlayerConfigurationBasketManager is kept in step with each mapping. Messenger handlers track the
 * selected page and react to recorder and server failures.
 */
namespace MultiCameraReview.Common
{
    #region namespace using

    using GalaSoft.MvvmLight.Messaging;
    using Lib.Base;
    using Lib.Base.Extensions;
    using Lib.Base.Xml;
    using MultiCameraReview.Common.Extensions;
    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core;
    using MultiCameraReview.Core.Attributes;
    using MultiCameraReview.Core.Core;
    using MultiCameraReview.Core.Core.Messenger;
    using MultiCameraReview.Core.Extentions;
    using MultiCameraReview.Core.Helper;
    using MultiCameraReview.Core.MediaToolKit;
    using MultiCameraReview.Core.MediaToolKit.FrameRender;
    using MultiCameraReview.Core.MediaToolKit.LayerManager;
    using MultiCameraReview.DataModel.Message;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;
    #endregion

    /// <summary>
    /// Player configuration management class
    /// </summary>
    
    [FileRefrence("Config\\MCR.PlayerConfig.rcfg")]
    public class PlayerConfigurationManager : IPlayerConfigurationManager
    {
        /// <summary>
        /// Backup copy taken by ClonePlayerConfig; RollBackConfiguration restores from it, so it
        /// must be set before a rollback and is nulled again by FreeCloneConfig.
        /// </summary>
        private PlayerConfiguration _cameraSettingBack;

        /// <summary>
        /// Editing copy of the configuration. While it is non-null and has pages,
        /// GetCurrentCameraConfig returns it, so page edits and mappings go here until
        /// ApplyNewConfig copies it back into CameraSetting.
        /// </summary>
        private volatile PlayerConfiguration _cameraSettingClone;

        /// <summary>
        /// Backing field for ConfigIsChanged; the setter also asks WPF to re-query command states.
        /// </summary>
        private bool _configIsChanged;

        /// <summary>
        /// Cached page headers; the DefaultPages getter rebuilds them when this is null or empty.
        /// </summary>
        private ThreadSafeObservableCollection<PageTypeEntity> _defaultPages;

        /// <summary>
        /// Maps each server id to the channel ids that enabled slots use. It is cleared and
        /// refilled by SetAssociatedServer, and its pair count drives AssionedMaxRecorder.
        /// </summary>
        private readonly AssionedRecoderCache _associatedChannels;

        /// <summary>
        /// Page last announced by a SelectPageMessage; recorder status failures are applied only to
        /// this page. Before any such message it holds the enum's default value.
        /// </summary>
        private PageType _currentPageType;

        public static IPlayerConfigurationManager Instance { get; set; }

        /// <summary>
        /// Starts with an empty live configuration and registers the three message handlers on the
        /// shared messenger, so this instance reacts to page selection, recorder status and server
        /// disconnection from construction on.
        /// </summary>
        public PlayerConfigurationManager()
        {
            CameraSetting = new PlayerConfiguration();
            _associatedChannels = new AssionedRecoderCache();
            Messenger.Default.Register<SelectPageMessage>(this, InvokeSelectPageMessage);
            Messenger.Default.Register<RecorderStatusMessage>(this, InvokeRecorderStatusMessage);
            Messenger.Default.Register<ServerDisConnectedMessage>(this, InvokeDisconnectedServerMessage);
        }

        /// <summary>
        /// Update the server's name and id .
        /// </summary>
        /// <param name="config">CameraConfig_S</param>
        public void CheckServerInfo(ref CameraConfig_S config)
        {
            // Position counter kept beside the foreach, because the enable flag is written back
            // through config.m_Cameras[index] rather than through the loop variable.
            var index = 0;

            foreach (var item in config.m_Cameras)
            {
                var tmpItem = item;
                // Only entries flagged as carrying channel info are touched; the others keep their
                // enable flag unchanged.
                if (tmpItem.m_bChannelInfo)
                {
                    var server = ServerManager.GetServer((uint)tmpItem.stCameraInfo.m_dwServerID);
                    if (server != null)
                    {
                        var serverName = server.BuildServerName();
                        StringHelper.CopyFrom(tmpItem.stCameraInfo.m_szServerName, serverName);
                        // The entry is enabled only when the server is still known to
                        // ServerManager; an unknown server id disables it instead.
                        config.m_Cameras[index].m_bChannelInfoEnable = true;
                    }
                    else
                    {
                        config.m_Cameras[index].m_bChannelInfoEnable = false;
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Determines whether [is associated] [the specified server identifier].
        /// </summary>
        /// <param name="serverId">The server identifier.</param>
        /// <param name="channleId">The channle identifier.</param>
        /// <returns></returns>
        public bool IsAssociated(uint serverId, int channleId)
        {
            // The channel argument is offset by 0x41 relative to the stored channel ids, so it is
            // subtracted before the lookup. For example, a caller passing 0x43 is checked against
            // stored channel 2.
            LogWriter.Write(System.Diagnostics.TraceEventType.Information, "PlayerConfigurationManager::IsAssociated() Server:" + serverId + ", Channel:" + (channleId - 0x41));
            return _associatedChannels.ContainsKey(serverId) && _associatedChannels[serverId].Contains(channleId - 0x41);
        }

        /// <summary>
        /// Checks only whether the value, cast to uint, is a server key in the association cache;
        /// the channels are not looked at.
        /// </summary>
        public bool IsAssociated(int serverIP)
        {
            return _associatedChannels.ContainsKey((uint)serverIP);
        }

        /// <summary>
        /// 设置关联Server
        /// </summary>
        public void SetAssociatedServer()
        {
            // The cache is rebuilt from scratch each time, so a slot that was cleared or remapped
            // is not left behind as a stale association.
            ClearAssociatedChannels();
            foreach (var page in GetCurrentCameraConfig().Pages)
            {
                foreach (var camera in page.CameraInfo)
                {
                    // Disabled slots and slots with a server id of zero are skipped, so cleared
                    // slots never count toward the recorder limit.
                    if (camera.Enable)
                    {
                        var serverId = (uint)camera.ServerID;
                        if (serverId > 0)
                        {
                            if (!_associatedChannels.ContainsKey(serverId))
                            {
                                _associatedChannels.Add(serverId, new List<int>());
                            }
                            var channelId = camera.ChannelID;
                            // The same channel can sit in several slots or pages but is recorded
                            // once per server, so AssionedMaxRecorder counts distinct server and
                            // channel pairs.
                            if (!_associatedChannels[serverId].Contains(channelId))
                            {
                                _associatedChannels[serverId].Add(channelId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears all channels in association collection ,called before re-population .
        /// </summary>
        public void ClearAssociatedChannels()
        {
            _associatedChannels.Clear();
        }

        #region buildBasketPlayerConfig

        /// <summary>
        /// Resolve the resource CameraConfig_S to becomes PlayerConfigurationBasket
        /// </summary>
        public void BuildConfigurateBasket()
        {
            // Delegates entirely to the basket manager, which builds its default basket.
            PlayerConfigurationBasketManager.Instance.BuildDefaultBasket();
        }

        /// <summary>
        /// Determines whether [is association server] [the specified server identify].
        /// </summary>
        /// <param name="serverId">The server id.</param>
        /// <returns>
        ///   <c>true</c> if [is association server] [the specified server identify]; otherwise, <c>false</c>.
        /// </returns>
        public bool InConfig(int serverId)
        {
            // Reads the live CameraSetting rather than the editing clone, so a mapping made during
            // editing is not seen here until it is applied.
            return (CameraSetting.Pages.Any(page => page.CameraInfo.Any(camera => camera.ServerID == serverId && camera.Enable)));
        }

        /// <summary>
        /// Determines whether [is association server] [the specified server identify].
        /// </summary>
        /// <param name="serverId">The server id.</param>
        /// <param name="chId">The channel id.</param>
        /// <returns>
        ///   <c>true</c> if [is association server] [the specified server identify]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckInConfig(int serverId, byte chId)
        {
            // Stored channel ids are offset by 0x41 before the comparison; for example, stored
            // channel 2 matches a chId of 0x43. Only enabled slots count.
            return (CameraSetting.Pages.Any(page => page.CameraInfo.Any(camera => camera.ServerID == serverId && camera.ChannelID + 0x41 == chId && camera.Enable)));
        }

        /// <summary>
        /// Same test as InConfig, but it returns false when the live configuration is null instead
        /// of throwing.
        /// </summary>
        public bool CheckInConfig(int serverId)
        {
            if (null == CameraSetting)
                return false;
            return (CameraSetting.Pages.Any(page => page.CameraInfo.Any(camera => camera.ServerID == serverId && camera.Enable)));
        }

        /// <summary>
        /// Collects the distinct server ids of enabled slots on every page of the live
        /// configuration, in the order they are first found.
        /// </summary>
        public List<int> GetConfiguratedServerIds()
        {
            var serverIdList = new List<int>();
            foreach (var page in CameraSetting.Pages)
            {
                foreach (var camera in page.CameraInfo)
                {
                    if (camera.Enable && !serverIdList.Contains(camera.ServerID))
                    {
                        serverIdList.Add(camera.ServerID);
                    }
                }
            }
            return serverIdList;
        }

        /// <summary>
        /// Renames the server on every slot with a matching id in the current configuration,
        /// enabled or not. A failure is logged as critical and swallowed, so a rename may stop part
        /// way through.
        /// </summary>
        public void ChangeServerName(int serverId, string serverName)
        {
            try
                {
                    foreach (var page in GetCurrentCameraConfig().Pages)
                    {
                        foreach (var camera in page.CameraInfo)
                        {
                            if (serverId == camera.ServerID)
                            {
                                camera.ServerName = serverName;
                            }
                        }
                    }
                }
            catch(Exception ex) {
                LogWriter.Write(System.Diagnostics.TraceEventType.Critical, "PlayerConfigurationManager::ChangeServerName Exception:" + ex);
            }
        }

        /// <summary>
        /// Builds drag info with no channels, no drag type and a Move effect. The non-None effect
        /// gets past the guard in MappingRecoderInfo, the None type selects the single-slot branch,
        /// the null channel list selects the clear path, and the non-null recorder info makes the
        /// slot be matched by index.
        /// </summary>
        public void RemoveRecoderMapping(RecorderInfo dataInfo, int index, PageType page)
        {
            this.MappingRecoderInfo(new MappingInfo(index, dataInfo, new PlayerDragInfo
            {
                DragChannels = null,
                DragDropTypes = DragDropTypes.None,
                Effects = DragDropEffects.Move
            }), page);
        }

        /// <summary>
        /// Serialises the live configuration to XML and writes it to this manager's configuration
        /// file. When isClone is set, a fresh clone and backup are then taken, which also resets
        /// ConfigIsChanged.
        /// </summary>
        public void Save(bool isClone)
        {
            if (ConfigIsChanged)
                return;

            string xmlStr = CameraSetting.ToXml();
            IOHelper.WriteToFile(this, xmlStr);

            if (isClone)
            {
                this.ClonePlayerConfig();
            }
        }

        /// <summary>
        /// Mapping the recorder info.
        /// </summary>
        /// <param name="newValue">The mapping info.</param>
        /// <param name="page">The page.</param>
        public void MappingRecoderInfo(MappingInfo newValue, PageType page)
        {
            // PageNone has no configuration of its own, so nothing is changed and ConfigIsChanged
            // stays as it was.
            if (page == PageType.PageNone)
            {
                return;
            }
            // A None effect is logged and ignored. Like the other early returns, it skips the
            // ConfigIsChanged and association update at the end.
            if (newValue.PlayerDragInfo.Effects == DragDropEffects.None)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Error, "PlayerConfigurationManager::Effects {0} is None", newValue.PlayerDragInfo.ToXml());
                return;
            }
            // A None drag type works on a single slot: it either clears that slot or maps the
            // first dragged channel into it.
            if (newValue.PlayerDragInfo.DragDropTypes == DragDropTypes.None)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "PlayerConfigurationManager::Mapping recorder Page:{0} Index:{1} Start ", page, newValue.Index);
                var pageCfg = GetCurrentCameraConfig().Pages.Find(o => o.PageIndex == page);
                if (pageCfg == null)
                {
                    return;
                }
                // With recorder info the slot is the one whose Index equals the requested index;
                // without it, the first disabled slot on the page is taken.
                var camearinfo =
                    pageCfg.CameraInfo.FirstOrDefault(o => (newValue.RecorderInfo != null) ? o.Index == newValue.Index : !o.Enable);
                if (camearinfo == null)
                {
                    LogWriter.Write(System.Diagnostics.TraceEventType.Error, "PlayerConfigurationManager::Recorder Page:{0} Index:{1} not found ", page, newValue.Index);
                    return;
                }
                //删除当前位置的设置
                if (newValue.PlayerDragInfo.DragChannels == null)
                {
                    var serverId = camearinfo.ServerID;
                    // The basket entry is dropped only when this slot is the channel's only
                    // mapping, so a channel still shown in another slot keeps its basket entry.
                    if (this.GetCurrentCameraConfig().IsSingleMapping(camearinfo.ServerID, camearinfo.ChannelID))
                    {
                        PlayerConfigurationBasketManager.Instance.RemoveRecorderInfo(camearinfo.ServerID, camearinfo.ChannelID);
                    }
                    // Every mapping field is blanked so that SetAssociatedServer and the page
                    // checks treat the slot as empty.
                    camearinfo.Enable = false;
                    camearinfo.Disconnected = true;
                    camearinfo.FieldID = 0;
                    camearinfo.ChannelID = 0;
                    camearinfo.ChannelName = string.Empty;
                    camearinfo.ServerID = 0;
                    camearinfo.ServerIP = string.Empty;
                    camearinfo.TrainID = string.Empty;
                    camearinfo.ServerName = string.Empty;
                    camearinfo.SuperSlowMotion = SuperSlowMotions.None;
                    newValue.RecorderInfo.Reset(false);
                    // serverId was captured before the slot was reset. If no slot on any page
                    // still uses that server, the matching server from ServerManager is
                    // disconnected.
                    var result = GetCurrentCameraConfig().Pages.All(p => p.CameraInfo.All(c => c.ServerID != serverId));
                    if (result)
                    {
                        var server = ServerManager.ServerList.FirstOrDefault(s => Convert.ToInt64(s.ServerId) == serverId);
                        if (server != null)
                        {
                            server.DisConnect();
                        }
                    }
                }
                else
                {
                    try
                    {
                        // The busy flag is raised around the mapping and lowered in the finally
                        // block, so it is reset even when parsing or the basket update throws.
                        MessageSender.SendMessage<ApplicationIsBusyMessage>(true);
                        var channelInfo = newValue.PlayerDragInfo.DragChannels[0];
                        this.MappingRecorderinfo(camearinfo, channelInfo);
                        if (newValue.RecorderInfo != null)
                            newValue.RecorderInfo.SuperSlowMotions = camearinfo.SuperSlowMotion;

                    }
                    finally
                    {
                        MessageSender.SendMessage<ApplicationIsBusyMessage>(false);
                    }
                }
            }
            else if (newValue.PlayerDragInfo.DragChannels != null)
            {
                try
                {
                     MessageSender.SendMessage<ApplicationIsBusyMessage>(true);
                     var channels = newValue.PlayerDragInfo.DragChannels.ToList();
                    if (channels.Any())
                    {
                        var pageConfig = this.GetConfiguration(page);
                        // The page data is adapted once before the loop that fills its free slots.
                        pageConfig.AdapterData();
                        foreach (var channelInfo in channels)
                        {
                            // A candidate slot must be disabled and have an Index no greater than
                            // RowCount times ColumnCount; with recorder info it must also sit at
                            // or after the drop index. For example, on a 2x2 layout dropped at
                            // index 1, slots 1 to 4 are eligible.
                            var camera =
                                pageConfig.CameraInfo.FirstOrDefault(o => (newValue.RecorderInfo != null) ? o.Index >= newValue.Index && !o.Enable && !(o.Index > pageConfig.RowCount * pageConfig.ColumnCount) : !o.Enable && !(o.Index > pageConfig.RowCount * pageConfig.ColumnCount));
                            if (null == camera)
                            {
                                // Running out of free slots stops the drop; the remaining channels
                                // are not placed.
                                break;
                            }
                            if (channelInfo != null)
                            {
                                var tmpChannelInfo = channelInfo;
                                if (!this.GetCurrentCameraConfig().IsSingleMapping(camera.ServerID, camera.ChannelID + 65))
                                {
                                    if (!this.MappingRecorderinfo(camera, tmpChannelInfo))
                                    {
                                        // A failed mapping, such as reaching the recorder limit,
                                        // stops the loop, so channels after it are not placed
                                        // either.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    MessageSender.SendMessage<ApplicationIsBusyMessage>(false);
                }
            }
            // Marked as changed only after a successful pass through one of the branches, then the
            // association cache is rebuilt from the current configuration.
            this.ConfigIsChanged = true;
            this.SetAssociatedServer();
            LogWriter.Write(System.Diagnostics.TraceEventType.Information, "PlayerConfigurationManager::Mapping recorder Page:{0} Index::{1} End ", page, newValue.Index);
        }

        private void SendValidateChannelMessage()
        {
            // Sends a localised warning through the messenger with a built-in fallback text when
            // the resource is missing.
            MessageSender.SendMessage(new SendToWarningMessage(LanguageResourceManager.Instance.LocalizationResource("ChannelValidated", "Maximum 42 recorders!", "PlayerConfiguration")));
        }

        /// <summary>
        /// Mappings the recorder info.
        /// </summary>
        /// <param name="findCamraInfo">The find camra info.</param>
        /// <param name="channelInfo">The channel info.</param>
        /// <returns></returns>
        private bool MappingRecorderinfo(PlayerConfigurationCameraInfo findCamraInfo, DragChannelInfo channelInfo)
        {
            // Returns false only when the recorder limit is reached. Otherwise it fills the slot,
            // adds the channel to the basket if needed and refreshes the association cache.
            LogWriter.Write(System.Diagnostics.TraceEventType.Information, "PlayerConfigurationManager::MappingRecorderinfo, Server:" + channelInfo.ServerId + ", Channel:" + channelInfo.ChannelId);
            // The limit blocks only channels that are not yet associated. ChannelId plus 65 is
            // passed because IsAssociated subtracts 0x41; for example, channel 3 goes in as 68 and
            // is looked up as 3.
            if (this.AssionedMaxRecorder && !this.IsAssociated((uint)channelInfo.ServerId, (channelInfo.ChannelId + 65)))
            {
                SendValidateChannelMessage();
                return false;
            }
            if (!PlayerConfigurationBasketManager.Instance.CheckInBusket((uint)channelInfo.ServerId, (byte)channelInfo.ChannelId))
            {
                // A channel missing from the basket needs a basket entry. When the basket is full,
                // an entry whose server and channel are not in the association cache is reused;
                // otherwise the next empty index is used.
                var newInfo = PlayerConfigurationBasketManager.Instance.PlayerConfigurationIsFull ?
                    PlayerConfigurationBasketManager.Instance.FindNotAssionedRecorderInfo(o => !_associatedChannels.ToRecorderList().Any(p => o.stCameraInfo.m_dwServerID == p.Item1 && o.stCameraInfo.m_dwChannelID == p.Item2)) :
                    PlayerConfigurationBasketManager.Instance.GetEmptyRecoderIndex();
                PlayerConfigurationBasketManager.Instance.AdapterPlayerConfiguration(newInfo, channelInfo.ServerId, channelInfo.ChannelId);
            }
            findCamraInfo.Enable = true;
            findCamraInfo.ServerIP = channelInfo.ServerIp;
            // uint.Parse and int.Parse throw on text that is not a number, which leaves the slot
            // partly updated.
            findCamraInfo.FieldID = uint.Parse(channelInfo.FieldId);
            findCamraInfo.ChannelID = channelInfo.ChannelId;
            findCamraInfo.ChannelName = channelInfo.Name;
            findCamraInfo.ServerID = channelInfo.ServerId;
            findCamraInfo.TrainID = channelInfo.TrainId;
            findCamraInfo.ServerName = channelInfo.ServerName;
            findCamraInfo.Disconnected = channelInfo.Disconnected;
            findCamraInfo.SuperSlowMotion =
            int.Parse(channelInfo.SlsmSpeed).ToExactlyEnum<SuperSlowMotions>();
            // After the basket entry is enabled, the association cache is rebuilt, so the next
            // channel in a multi-channel drop already sees this one in the recorder limit.
            PlayerConfigurationBasketManager.Instance.EnableRecorderInfo(findCamraInfo.ServerID, findCamraInfo.ChannelID, -1);
            this.SetAssociatedServer();
            return true;
        }

        #endregion

        #region load or save serssion configurtation

        /// <summary>
        /// Loads the last session.
        /// </summary>
        public void LoadLastSession()
        {
            // A missing file or empty content leaves the current live configuration unchanged.
            if (!IOHelper.Exists(this))
                return;

            string xmlStr = IOHelper.ReadFile(this);
            if (xmlStr.IsNullOrEmpty())
                return;

            try
            {
                CameraSetting = xmlStr.ToObjectFromXml<PlayerConfiguration>();
                // IsEmptyConfig reads GetCurrentCameraConfig, which is the just-loaded
                // CameraSetting unless an editing clone with pages still exists.
                if (IsEmptyConfig)
                {
                    this.BuildConfigurateBasket();
                    // A session without any mapped slot is replaced by a default basket and a
                    // default configuration written into CameraSetting.
                    this.BuildDefaultPlayerConfig(true);
                }
                else
                {
                    // These steps must run in this order: transient flags are cleared, names are
                    // refreshed, the association cache is rebuilt, and only then is the basket
                    // built from that cache.
                    this.DisableSomeData();
                    this.FixCamraConfig();
                    this.SetAssociatedServer();
                    this.BuildConfigurateBasketFromSession();
                }
                this.BuildDefaultPages();
            }
            catch (Exception ex)
            {
                // Errors from parsing or from the rebuild steps go to the exception handler and
                // are not thrown to the caller.
                ExceptionHandler.ThrowException(ex, ExceptionType.Handle);
            }
        }

        /// <summary>
        /// Runs the same steps as a loaded non-empty session, without the empty-config fallback or
        /// exception handling, so errors reach the caller.
        /// </summary>
        public void LoadCustomSession(PlayerConfiguration configuration)
        {
            CameraSetting = configuration;
            DisableSomeData();
            FixCamraConfig();
            SetAssociatedServer();
            BuildConfigurateBasketFromSession();
            BuildDefaultPages();
        }

        /// <summary>
        /// Builds the configurate basket from last session .
        /// </summary>
        private void BuildConfigurateBasketFromSession()
        {
            // Relies on SetAssociatedServer having run first. With associations, the basket is
            // built from them; with none, the default basket is built instead.
            var associatedChannels = _associatedChannels;
            if (associatedChannels.Any())
            {
                PlayerConfigurationBasketManager.Instance.BuildDefaultBasketFromSession(associatedChannels);
                return;
            }
            this.BuildConfigurateBasket();
        }

        /// <summary>
        /// Fixes the camra config.
        /// </summary>
        private void FixCamraConfig()
        {
            // For enabled slots only, the train id and channel name are refreshed from
            // ServerManager; slots whose channel is not found keep the saved values.
            CameraSetting.Pages.SelectMany(o => o.CameraInfo).ForEach(o =>
                                                                      {
                                                                          var channelInfo = ServerManager.GetChannelInfo((uint)o.ServerID, (byte)o.ChannelID);
                                                                          if (channelInfo != null)
                                                                          {
                                                                              o.TrainID = channelInfo.TrainId;
                                                                              o.ChannelName = channelInfo.Name;
                                                                          }
                                                                      }, o => o.Enable);
        }

        /// <summary>
        /// Disables some data .
        /// </summary>
        private void DisableSomeData()
        {
            // Connection, selection and border state saved with the file are reset on every slot,
            // enabled or not.
            foreach (var page in CameraSetting.Pages)
            {
                foreach (var camra in page.CameraInfo)
                {
                    camra.Disconnected = false;
                    camra.IsSelected = false;
                    camra.BrushType = BorderTypes.None;
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns></returns>
        public PlayerConfigurationPage GetConfiguration(PageType page)
        {
            // Reads from the current configuration, so during editing this returns the clone's
            // page.
            return GetCurrentCameraConfig().GetConfiguration(page);
        }

        /// <summary>
        /// Removes the configuration page.
        /// </summary>
        /// <param name="removePage">The remove page.</param>
        public void RemoveConfigPage(PageTypeEntity removePage)
        {
            // Works on the editing clone directly, so ClonePlayerConfig must have run first. A
            // null argument is ignored.
            if (removePage != null)
                _cameraSettingClone.Pages.RemoveAll(o => o.PageIndex == removePage.PageIdentifier);
        }

        /// <summary>
        /// Fixes the type of the page.
        /// </summary>
        public void FixPlayerConfig()
        {
            // Renumbers clone pages sequentially from 0 in list order after removals. The
            // post-increment gives the first page 0, the second 1, and so on.
            int offset = 0;
            _cameraSettingClone.Pages.ForEach(o => o.PageIndex = offset++.ToPageType());
        }

        /// <summary>
        /// Updates the camara config layout name.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="editValue">The edit value.</param>
        public void UpdateCamaraConfigLayoutName(PageType identifier, string editValue)
        {
            // First throws if the clone has no page with this identifier, so the page must exist,
            // as InsertNewPage makes sure.
            _cameraSettingClone.Pages.First(o => o.PageIndex == identifier).PageDisplay = editValue;
        }

        /// <summary>
        /// Inserts the new page.
        /// </summary>
        /// <param name="pageType">Type of the page.</param>
        /// <param name="displayName">The display name.</param>
        public void InsertNewPage(PageType pageType, string displayName)
        {
            // New pages always start with the LayOut4P4 layout, and the name is set after the
            // insert so the page can be found.
            this.InsertPage(pageType, LayoutConfigTypes.LayOut4P4);
            this.UpdateCamaraConfigLayoutName(pageType, displayName);
        }

        /// <summary>
        /// Inserts the configuration page.
        /// </summary>
        /// <param name="pageType">Type of the page.</param>
        /// <param name="configType">Type of the configuration.</param>
        private void InsertPage(PageType pageType, LayoutConfigTypes configType)
        {
            var configuration = GetCurrentCameraConfig();
            // A page type that already exists is left untouched; no second page is added.
            if (configuration.Pages.Any(o => o.PageIndex == pageType))
            {
                return;
            }
            var page = new PlayerConfigurationPage { PageIndex = pageType, ConfigType = configType };
            // Rows and columns come from the layout's attribute. Without one, the page keeps the
            // defaults of PlayerConfigurationPage.
            var paramter = configType.GetEnumCustermAttribute<ParamterAttribute>();
            if (paramter != null)
            {
                page.RowCount = paramter.Rows;
                page.ColumnCount = paramter.Columns;
            }
            // Sixteen slots are created whatever the layout; the mapping code limits use to
            // RowCount times ColumnCount.
            for (var i = 0; i < 16; i++)
            {
                var pointIdentity = (int)pageType;
                page.CameraInfo.Add(PlayerConfigurationInfo.CreateNewInstance(pointIdentity, i));
            }
            configuration.Pages.Add(page);
        }

        /// <summary>
        /// 开新配置
        /// </summary>
        public void StartNewConfig()
        {
            // Replaces the live configuration with one that has no pages and a channel number of
            // 42.
            this.CameraSetting = new PlayerConfiguration
            {
                ChannelNum = 42,
                EnableNum = 0,
                Pages = new List<PlayerConfigurationPage>()
            };
        }

        /// <summary>
        /// Gets the layout configuration.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public LayoutConfigTypes GetLayOutConfig(PageType pageIndex)
        {
            return this.GetConfiguration(pageIndex).ConfigType;
        }

        /// <summary>
        /// 构建默认PlayerConfig
        /// </summary>
        /// <param name="isSettoSetting">是否设置为界面配置.</param>
        public PlayerConfiguration BuildDefaultPlayerConfig(bool isSettoSetting = false)
        {
            // With isSettoSetting, a copy of the default becomes the live CameraSetting and null
            // is returned; otherwise the default is returned and CameraSetting is left as it is.
            var config = PlayerConfigurationBasketManager.Instance.BuildDefaultPlayerConfig();
            if (isSettoSetting)
            {
                this.CameraSetting = config.CopySettings();
                CamaraConfigPrinter.PrintConfig("Default Player Config");
                config = null;
            }
            return config;
        }

        /// <summary>
        /// Rolls the back configuration.
        /// </summary>
        public void RollBackConfiguration()
        {
            // Requires a backup from ClonePlayerConfig. The live setting and the clone become the
            // same restored object, so further edits go to it directly.
            CameraSetting = _cameraSettingBack.CopySettings();
            _cameraSettingClone = CameraSetting;
            ConfigIsChanged = false;
            SetAssociatedServer();
            // The basket manager is re-cloned so its state starts over in line with the restored
            // configuration.
            PlayerConfigurationBasketManager.Instance.ClonePlayerConfigraution();
        }

        /// <summary>
        /// Builds the default page headers.
        /// </summary>
        public ThreadSafeObservableCollection<PageTypeEntity> BuildDefaultPages()
        {
            // Stamps every slot with its page's numeric index while building one header per page;
            // headers start with false as their flag.
            var result = new ThreadSafeObservableCollection<PageTypeEntity>();
            foreach (var page in GetCurrentCameraConfig().Pages)
            {
                var pIndex = (int)page.PageIndex;
                page.CameraInfo.ForEach(c => c.PageIndex = pIndex);
                result.Add(new PageTypeEntity(page.PageIndex, page.PageDisplay, false));
            }
            return result;
        }

        /// <summary>
        /// Saves the page header.
        /// </summary>
        /// <param name="enabledPages">The enabled pages.</param>
        public void SavePageHeader(ThreadSafeObservableCollection<PageTypeEntity> enabledPages)
        {
            // Stores the caller's collection by reference as the cached headers.
            this._defaultPages = enabledPages;
        }

        /// <summary>
        /// Changes the name of the channle.
        /// </summary>
        /// <param name="serverId">The server id.</param>
        /// <param name="channleId">The channle id.</param>
        /// <param name="newChannleName">New name of the channle.</param>
        public void ChangeChannelName(int serverId, int channleId, string newChannleName)
        {
            // Same pattern as ChangeServerName, matching on server and channel. Failures are
            // logged as critical and swallowed.
            try
                {
                    foreach (var page in GetCurrentCameraConfig().Pages)
                    {
                        foreach (var camera in page.CameraInfo)
                        {
                            if (serverId == camera.ServerID && channleId == camera.ChannelID)
                            {
                                camera.ChannelName = newChannleName;
                            }
                        }
                    }
                }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Critical, "PlayerConfigurationManager::ChangeChannelName Exception:" + ex);
            }
        }

        /// <summary>
        /// Gets informationation about the camara .
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="recorderIdentity">The recorder identity.</param>
        /// <returns>RecorderInfo</returns>
        public PlayerConfigurationCameraInfo GetCamarInfo(PageType page, RecorderIdentity recorderIdentity)
        {
            // A null identity returns null; otherwise the first slot on the page with matching
            // channel and server is returned, skipping null slots. The lookup uses the live
            // configuration.
            if (recorderIdentity == null)
            {
                return null;
            }
            return
                CameraSetting.Pages.Where(o => o.PageIndex == page).SelectMany(tmppage => tmppage.CameraInfo).FirstOrDefault(o => o != null && o.ChannelID == recorderIdentity.ChannalId && o.ServerID == recorderIdentity.ServerId);
        }

        /// <summary>
        /// Searches every page of the live configuration and returns the first slot with matching
        /// channel and server; unlike the page overload it does not check for a null identity.
        /// </summary>
        public PlayerConfigurationCameraInfo GetCamarInfo(RecorderIdentity recorderIdentity)
        {
            return
                CameraSetting.Pages.SelectMany(page => page.CameraInfo)
                    .FirstOrDefault(
                        item =>
                        item.ChannelID == recorderIdentity.ChannalId && item.ServerID == recorderIdentity.ServerId);
        }

        public ChannelInfo GetChannelInfo(RecorderIdentity pageIdentifier)
        {
            return null;
        }

        /// <summary>
        /// Clones the player configuration.
        /// </summary>
        public void ClonePlayerConfig()
        {
            // The clone is a copy of the live setting and the backup a copy of the clone. The live
            // setting then points at the clone, so until ApplyNewConfig both names refer to the
            // same object.
            this._cameraSettingClone = this.CameraSetting.CopySettings();
            this._cameraSettingBack = this._cameraSettingClone.CopySettings();
            this.CameraSetting = this._cameraSettingClone;
            this.ConfigIsChanged = false;
            // The basket manager keeps its own clone, taken at the same point.
            PlayerConfigurationBasketManager.Instance.ClonePlayerConfigraution();
        }

        /// <summary>
        /// Applies the new config.
        /// </summary>
        public void ApplyNewConfig()
        {
            // Enable flags are carried over into the clone before it is copied back, so slots
            // enabled in the live setting stay enabled after the apply.
            SwitchEnableData();
            this.CameraSetting = this._cameraSettingClone.CopySettings();
            PlayerConfigurationBasketManager.Instance.ApplyPlayerConfigraution();
        }

        /// <summary>
        /// Switches the enable data.
        /// </summary>
        private void SwitchEnableData()
        {
            // Builds the clone's slot sequence lazily; it is enumerated only to check that it is
            // not empty.
            var clonePageInfos = this._cameraSettingClone.Pages.SelectMany(o => o.CameraInfo);
            var currentEnablePageInfos = this.CameraSetting.Pages.SelectMany(o => o.CameraInfo).Where(o => o.Enable);
            // Enabled live slots are turned into a list once, so the Any check and the loop do not
            // run the query twice.
            var cloneItems = currentEnablePageInfos as IList<PlayerConfigurationCameraInfo> ?? currentEnablePageInfos.ToList();
            if (cloneItems.Any() && clonePageInfos.Any())
            {
                foreach (var tmpInfo in cloneItems)
                {
                    // Slots are matched by identity string; a live slot with no counterpart in the
                    // clone is skipped.
                    PlayerConfigurationCameraInfo info = this._cameraSettingClone.GetCameraInfo(tmpInfo.Indentity);
                    if (info != null)
                    {
                        info.Enable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the default player configuration.
        /// </summary>
        public void ResetDefaultPlayerConfig()
        {
            // Replaces the editing clone with a fresh default; CameraSetting is untouched because
            // isSettoSetting is false.
            this._cameraSettingClone = this.BuildDefaultPlayerConfig();
        }

        /// <summary>
        /// Gets the camar info by indentity.
        /// </summary>
        /// <param name="pageIdentifier">The page identifier.</param>
        /// <param name="indentity">The indentity.</param>
        /// <returns></returns>
        public PlayerConfigurationCameraInfo GetCamarInfoByIndentity(PageType pageIdentifier, string indentity)
        {
            // A missing page or a null slot list gives null rather than an exception.
            var pageConfig =
                this.GetCurrentCameraConfig().Pages.FirstOrDefault(o => o.PageIndex == pageIdentifier);
            if (pageConfig == null)
            {
                return null;
            }
            var cameraInfos = pageConfig.CameraInfo;
            return cameraInfos == null ? null : cameraInfos.FirstOrDefault(item => item.Indentity == indentity);
        }

        /// <summary>
        /// Clears the StoryBoard 's index.
        /// </summary>
        public void ClearAllIndex()
        {
            // Only slots whose storyboard index list has entries are cleared, across all pages of
            // the live configuration.
            this.CameraSetting.Pages.SelectMany(o => o.CameraInfo).ForEach(p => p.StoryBoradIndex.Clear(), p => p.StoryBoradIndex.Any());
        }

        /// <summary>
        /// Resets the player config.
        /// </summary>
        public void ResetPlayerConfig()
        {
            // Works on the editing clone: every page is cleared and its layout set back to
            // LayOut4P4.
            _cameraSettingClone.Pages.ForEach(o =>
            {
                this.ResetPlayerConfig(o.PageIndex);
                o.ConfigType = LayoutConfigTypes.LayOut4P4;
            });
        }

        /// <summary>
        /// Frees the clone configuration.
        /// </summary>
        public void FreeCloneConfig()
        {
            // Ends editing: GetCurrentCameraConfig falls back to CameraSetting, and rollback is no
            // longer possible.
            this._cameraSettingClone = null;
            this._cameraSettingBack = null;
        }

        /// <summary>
        /// Applies the new layout configuration.
        /// </summary>
        /// <param name="currentPagetype">The current pagetype.</param>
        /// <param name="currentConfig">The current configuration.</param>
        public void ApplyNewLayoutConfig(PageType currentPagetype, LayoutConfigTypes currentConfig)
        {
            // Rows, columns and zoomed slots all come from the layout's attribute.
            var parameter = currentConfig.GetCustormAttribute<ParamterAttribute>();
            var pageConfig = this.GetConfiguration(currentPagetype);
            pageConfig.RowCount = parameter.Rows;
            pageConfig.ColumnCount = parameter.Columns;
            pageConfig.ConfigType = currentConfig;
            // Zoom flags are cleared first so that zoomed slots from the previous layout do not
            // carry over.
            pageConfig.CameraInfo.ForEach(o => o.IsZoomed = false);
            if (parameter.ZoomedOffset > -1 && parameter.ZoomedCount > -1)
            {
                // Only when the attribute's zoom offset and count are both set are the listed slot
                // indexes marked as zoomed.
                Array.ForEach(parameter.ZoomedIndex, o => pageConfig.CameraInfo[o].IsZoomed = true);
            }
        }

        /// <summary>
        /// Invokes the recorder status message.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void InvokeRecorderStatusMessage(RecorderStatusMessage obj)
        {
            //当服务器通讯异常后.
            GetConfiguration(_currentPageType).CameraInfo.Where(c => c.ServerID == obj.ServerId && c.ChannelID == obj.ChannelId)
                .ToList()
                .ForEach(c =>
                {
                    // The filter is turned into a list first, so the matching slots are fixed
                    // before any of them is cleared. A failed status then clears each slot's
                    // mapping on the current page.
                    var recorderInfo = new RecorderInfo(SessionManager.Instance.GetSoftwarePlayerEnabled())
                    {
                        Indentity = c.Indentity
                    };
                    if (!obj.Status)
                        this.RemoveRecoderMapping(recorderInfo, c.Index, _currentPageType);
                });
        }

        void InvokeDisconnectedServerMessage(ServerDisConnectedMessage obj)
        {
            // Disconnected slots are only flagged and deselected here; their mappings stay until
            // RemoveDisconnectedServer is called.
            var serverId = obj.ServerId;
            //当服务器通讯异常后.
            foreach (var page in GetCurrentCameraConfig().Pages)
            {
                foreach (var camera in page.CameraInfo)
                {
                    if (serverId == camera.ServerID)
                    {
                        camera.Disconnected = true;
                        camera.IsSelected = false;
                    }
                }
            }
        }
        /// <summary>
        /// Clears every slot flagged as disconnected, then applies the editing clone through
        /// ApplyNewConfig, so a clone must exist when this is called.
        /// </summary>
        public void RemoveDisconnectedServer()
        {
            //当服务器通讯异常后.
            foreach (var page in GetCurrentCameraConfig().Pages)
            {
                foreach (var camera in page.CameraInfo)
                {
                    if (camera.Disconnected)
                    {
                        var recorderInfo = new RecorderInfo(
                            SessionManager.Instance.GetSoftwarePlayerEnabled())
                                           {
                                               RecorderIdentity = new RecorderIdentity(camera.ServerID, camera.ChannelID)
                                           };

                        this.RemoveRecoderMapping(recorderInfo, camera.Index, page.PageIndex);
                    }
                }
            }
            this.ApplyNewConfig();
            this.SetAssociatedServer();
        }
        /// <summary>
        /// 返回当前player配置信息
        /// </summary>
        /// <returns></returns>
        public PlayerConfiguration GetCurrentCameraConfig()
        {
            // The clone is read once into a local because the field is volatile and can be
            // replaced between reads. A clone without pages also falls back to the live setting.
            var cameraSetting = _cameraSettingClone;
            if (cameraSetting == null || cameraSetting.Pages.Count < 1)
                cameraSetting = CameraSetting;
            return cameraSetting;
        }

        /// <summary>
        /// Gets the type of the page.
        /// </summary>
        /// <param name="reoutedKey">The reouted key.</param>
        /// <param name="modifierKeys">The modifier keys.</param>
        /// <returns></returns>
        public PageType GetPageConfig(Key reoutedKey, ModifierKeys modifierKeys)
        {
            // Returns the page whose shortcut matches both the key and the modifiers exactly, or
            // PageNone when no page does.
            var pageConfig = GetCurrentCameraConfig().Pages.FirstOrDefault(o => o.ShortGesture != null && o.ShortGesture.Key == reoutedKey && o.ShortGesture.Modifiers == modifierKeys);
            if (pageConfig == null)
            {
                return PageType.PageNone;
            }
            return pageConfig.PageIndex;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <returns>the page count.</returns>
        public int GetPageCount()
        {
            // Counts pages in the current configuration, which is the clone while editing.
            return GetCurrentCameraConfig().Pages.Count;
        }

        /// <summary>
        /// Determines whether [is maximum page] [the specified current page].
        /// </summary>
        /// <param name="currentPage">The current page.</param>
        /// <returns>
        ///   <c>true</c> if [is maximum page] [the specified current page]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMaxPage(PageType currentPage)
        {
            // True when no page other than PageNone has a higher page type, including when there
            // are no pages at all.
            return GetCurrentCameraConfig().Pages.FirstOrDefault(o => o.PageIndex > currentPage && o.PageIndex != PageType.PageNone) == null;
        }

        /// <summary>
        /// Resets the player configuration under the specific page 
        /// </summary>
        /// <param name="pageIdentifier">The specific page</param>
        public void ResetPlayerConfig(PageType pageIdentifier)
        {
            // Clears every slot on the page, enabled or not. Removing from the basket only when
            // the slot holds the channel's only mapping keeps entries that other slots still use.
            var pageConfig = GetConfiguration(pageIdentifier);
            if (pageConfig != null)
            {
                pageConfig.CameraInfo.ForEach(o =>
                {
                    if (o.Enable && GetCurrentCameraConfig().IsSingleMapping(o.ServerID, o.ChannelID))
                    {
                        PlayerConfigurationBasketManager.Instance.RemoveRecorderInfo(o.ServerID, o.ChannelID);
                    }
                    o.Enable = false;
                    o.Disconnected = true;
                    o.IsZoomed = false;
                    o.BrushType = BorderTypes.None;
                    // Unlike the clear path in MappingRecoderInfo, ids are set to -1 and the
                    // storyboard index list and timestamp are replaced; the slot is also disabled,
                    // so SetAssociatedServer skips it.
                    o.ChannelID = -1;
                    o.ChannelName = "";
                    o.FieldID = -1;
                    o.ServerID = -1;
                    o.ServerIP = "";
                    o.ServerName = "";
                    o.StoryBoradIndex = new ObservableCollection<int>();
                    o.TimeStamp = 0;
                });
            }
        }

        /// <summary>
        /// Determines whether [is empty page configuration] [the specified page identifier].
        /// </summary>
        /// <param name="pageIdentifier">The page identifier.</param>
        /// <returns></returns>
        public bool IsEmptyPageConfig(PageType pageIdentifier)
        {
            // A missing page returns false, so it is not reported as empty.
            var pageConfig = GetConfiguration(pageIdentifier);
            if (pageConfig == null)
            {
                return false;
            }
            return pageConfig.IsEmpty;
        }

        /// <summary>
        /// Clears the default pages and reset new defaultpages.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ClearDefaultPages()
        {
            // The new empty collection is assigned on the UI thread, so the next DefaultPages read
            // rebuilds the headers.
            DispatcherHelper.InvokeOnUi(() => _defaultPages = new ThreadSafeObservableCollection<PageTypeEntity>());
        }

        /// <summary>
        /// Determines whether [is assioned with index] [the specified page].
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="index">The index.</param>
        /// <returns>
        ///   <c>true</c> if [is assioned with index] [the specified page]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAssionedWithIndex(int page, int index)
        {
            // The numeric page is turned into a page type first; a missing page or slot index
            // gives false.
            var pageType = page.ToPageType();
            var pageConfig = GetConfiguration(pageType);
            if (pageConfig != null)
            {
                var cameraInfo = pageConfig.CameraInfo.FirstOrDefault(o => o.Index == index);
                if (cameraInfo == null)
                {
                    return false;
                }
                return cameraInfo.Enable;
            }
            return false;
        }

        /// <summary>
        /// 通过ip地址和traindId 在PlayerConfig中查找info
        /// </summary>
        /// <param name="serverIp">The server ip.</param>
        /// <param name="trainId">The train id.</param>
        /// <returns></returns>
        public PlayerConfigurationCameraInfo GetCamarInfo(string serverIp, string trainId)
        {
            // Searches the live configuration only and returns the first slot with the same server
            // IP and train id.
            if (CameraSetting.Pages.Count < 1)
            {
                return null;
            }
            return CameraSetting.Pages.SelectMany(o => o.CameraInfo).FirstOrDefault(o => o.ServerIP == serverIp && o.TrainID == trainId);
        }

        /// <summary>
        /// 通过pageIndex和 index查找RecoderInfo
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="camraIndex">Index of the camra.</param>
        /// <returns></returns>
        public PlayerConfigurationCameraInfo GetCamarInfo(int pageIndex, int camraIndex)
        {
            // A missing page, an empty slot list or an index at or past the count gives null.
            var pageType = pageIndex.ToPageType();
            var configuration = GetConfiguration(pageType);
            if (configuration == null)
            {
                return null;
            }
            if (configuration.CameraInfo.Count < 1)
            {
                return null;
            }
            if (configuration.CameraInfo.Count <= camraIndex)
            {
                return null;
            }
            return configuration.CameraInfo[camraIndex];
        }

        private void InvokeSelectPageMessage(SelectPageMessage obj)
        {
            // Only records the page; the recorder status handler then uses it.
            this._currentPageType = obj.PageIdentifier;
        }

        /// <summary>
        /// Refreshes the server information.
        /// </summary>
        public void RefreshServerInfo()
        {
            // Passes the basket to the basket manager's refresh, whereas RefreshPlayerConfig
            // passes the current configuration instead.
            PlayerConfigurationBasketManager.Instance.RefreshServerInfo(this.PlayerConfigrautionBasket);
        }

        public void SwitchWrappertype(WrapperType wrapperType)
        {
            PlayerConfigurationBasketManager.Instance.SwitchWrapperType(wrapperType);
        }


        /// <summary>
        /// The live configuration; ApplyNewConfig, RollBackConfiguration and ClonePlayerConfig
        /// replace it.
        /// </summary>
        private PlayerConfiguration CameraSetting { get; set; }

        #region Properites

        public ThreadSafeObservableCollection<PageTypeEntity> DefaultPages
        {
            get
            {
                // The check and the lazy rebuild run on the UI thread, so the collection is
                // created there.
                DispatcherHelper.InvokeOnUi(() =>
                                            {
                                                if (this._defaultPages == null || !this._defaultPages.Any())
                                                {
                                                    this._defaultPages = this.BuildDefaultPages();
                                                }
                                            });

                return this._defaultPages;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [configuration is changed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [configution is changed]; otherwise, <c>false</c>.
        /// </value>
        public bool ConfigIsChanged
        {
            get { return _configIsChanged; }
            set
            {
                _configIsChanged = value;
                // Makes WPF re-evaluate command CanExecute states whenever the flag is set.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Gets a value indicating whether is selection all page camara.
        /// </summary>
        /// <value>
        /// <c>true</c> if [is select all ]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectAll
        {
            get
            {
                // True when every enabled slot on every page is selected, and also when no slot is
                // enabled.
                return CameraSetting.Pages.Select(page => page.CameraInfo.Where(p => p.Enable)).All(enableItems => enableItems.All(item => item.IsSelected));
            }
        }

        /// <summary>
        /// Gets a value indicating configurationEmpty.
        /// </summary>
        /// <value>
        /// <c>true</c> if [is Config Empty]; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmptyConfig
        {
            get
            {
                // A null configuration, or one where every page is empty, counts as empty; no
                // pages at all also gives true.
                var config = GetCurrentCameraConfig();
                if (config == null)
                    return true;
                return config.Pages.All(o => o.IsEmpty);
            }
        }

        /// <summary>
        /// Gets the player configraution basket.
        /// </summary>
        /// <value>
        /// The player configraution basket.
        /// </value>
        public CameraConfig_S PlayerConfigrautionBasket
        {
            get { return PlayerConfigurationBasketManager.Instance.PlayerConfigrautionBasket; }
        }

        public int MaxSurportRecorder
        {
            get { return CameraSetting.MaxSurportRecorder; }
        }

        public bool AssionedMaxRecorder
        {
            get
            {
                // Counts distinct server and channel pairs in the association cache, so it is only
                // as current as the last SetAssociatedServer call.
                return this._associatedChannels.ToRecorderList().Count >= MaxSurportRecorder;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [player configuration is changed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [player configuration is changed]; otherwise, <c>false</c>.
        /// </value>
        public bool PlayerConfigurationIsChanged
        {
            get
            {
                return PlayerConfigurationBasketManager.Instance.PlayerConfigurationIsChanged;
            }
        }

        #endregion

        /// <summary>
        /// Gets the name of the channel.
        /// </summary>
        /// <param name="serverid">The serverid.</param>
        /// <param name="channelId">The channel id.</param>
        /// <returns></returns>
        public string GetChannelName(int serverid, int channelId)
        {
            // The basket's channel list is searched only when the basket reports at least one
            // channel; no channel-info match gives an empty string.
            if (PlayerConfigrautionBasket.m_dwChannelNum > 0)
            {
                var pageInfos = PlayerConfigrautionBasket.GetRecorders(false);
                var cameraSet = pageInfos as IList<CustomCameraInfo_S> ?? pageInfos.ToList();
                if (cameraSet.Any())
                {
                    var content = cameraSet.FirstOrDefault(o => o.stCameraInfo.m_dwServerID == serverid && o.stCameraInfo.m_dwChannelID == channelId && o.m_bChannelInfo);
                    if (content.m_bChannelInfo)
                    {
                        return content.stCameraInfo.m_szChannelName.ToDefaultCodingString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the server id.
        /// </summary>
        /// <param name="serverId">The server id.</param>
        /// <returns></returns>
        public string GetServerName(int serverId)
        {
            // The id is cast to uint for ServerManager.
            return ServerManager.GetServerName((uint)serverId);
        }

        public void RefreshPlayerConfig()
        {
            PlayerConfigurationBasketManager.Instance.RefreshServerInfo(this.GetCurrentCameraConfig());
        }

        /// <summary>
        /// Disables the player busket.
        /// </summary>
        public void DisablePlayerBusket()
        {
            // Delegates to the basket manager.
            PlayerConfigurationBasketManager.Instance.DisablePlayerBusket();
        }

        /// <summary>
        /// Enables change mode.
        /// </summary>
        public void EnChangeMode()
        {
            PlayerConfigurationBasketManager.Instance.EnChangeMode(); 
        }


        /// <summary>
        /// Exis the player change mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ExiPlayerChangeMode()
        {
            // Synchronized locks on this instance, so it does not overlap ClearDefaultPages, the
            // other synchronized method here.
            PlayerConfigurationBasketManager.Instance.ExitChangeMode();
        }

        /// <summary>
        /// 判断某个pageType的layoutConfiguration是否有改变.
        /// </summary>
        /// <param name="layoutConfigType">Type of the layout configuration.</param>
        /// <param name="pageIdentifier">The profile identifier.</param>
        /// <returns></returns>
        public bool IsConfigChanged(LayoutConfigTypes layoutConfigType, PageType pageIdentifier)
        {
            // Compares the given layout with the stored layout of the page in the current
            // configuration.
            var currentphotoConfig = GetConfiguration(pageIdentifier);
            return layoutConfigType == currentphotoConfig.ConfigType;
        }
    }
}
