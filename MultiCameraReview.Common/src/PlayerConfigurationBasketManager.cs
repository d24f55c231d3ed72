/*
 * Keeps the single shared camera-slot configuration, the basket, which decides which server
 * channels the player shows. It holds a live basket and a working clone, and the
 * PlayerConfigrautionBasket property reads one or the other by wrapper type. The basket is filled
 * from live server data or from a session cache, edited by enabling, disabling or assigning
 * channels, and laid out as pages of 16 cells. ClonePlayerConfigraution and
 * ApplyPlayerConfigraution copy between the two objects, and a changed flag records new
 * assignments.
 */
using Lib.Base;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Extentions;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.MediaToolKit;
using MultiCameraReview.Core.MediaToolKit.FrameRender;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MultiCameraReview.Common
{

    /// <summary>
    /// In manipulating, the camera config is set to CameraConfigrautionBasket.
    /// After manipulating cloned a CameraConfigrautionBasket, for change, saving session.
    /// </summary>
    internal class PlayerConfigurationBasketManager
    {
        /// <summary>
        /// Single shared instance. The private constructor starts in Current mode, so the property
        /// reads and writes the live basket.
        /// </summary>
        internal static readonly PlayerConfigurationBasketManager Instance = new PlayerConfigurationBasketManager();

        private PlayerConfigurationBasketManager()
        {
            _currentWrapperType = WrapperType.Current;
        }

        internal void BuildDefaultBasket()
        {
            CameraConfig_S currentCameraConfig = new CameraConfig_S();
            StructHelper.AllocMemory(ref currentCameraConfig);

            // Reads IDs from the new config but writes refreshed channel info into the basket
            // already held, so a basket must exist before this runs.
            RefreshServerInfo(currentCameraConfig);

            ServerManager.GetServerInfo(ref currentCameraConfig);
            ServerManager.GetChannelInfo(ref currentCameraConfig);

            // In Current mode the same object becomes both basket and clone.
            this.PlayerConfigrautionBasket = currentCameraConfig;
        }
        /// <summary>
        /// Fills slots in order, one per cached channel. For example, {5: [1, 2], 7: [3]} puts
        /// server 5 channels 1 and 2 in slots 0 and 1 and server 7 channel 3 in slot 2, all
        /// assigned and enabled, with both counts set to 3.
        /// </summary>
        public void BuildDefaultBasketFromSession(AssionedRecoderCache assigined)
        {
            CameraConfig_S currentCameraConfig = new CameraConfig_S();
            StructHelper.AllocMemory(ref currentCameraConfig);

            int i = 0;
            foreach (var item in assigined)
            {
                foreach (var chanelId in item.Value)
                {
                    var indexInBussekt = i;
                    ServerManager.GetChannelInfo(item.Key, (byte)chanelId, ref currentCameraConfig.m_Cameras[indexInBussekt].stCameraInfo);
                    currentCameraConfig.m_Cameras[indexInBussekt].m_bChannelInfo = true;
                    currentCameraConfig.m_Cameras[indexInBussekt].m_bChannelInfoEnable = true;
                    i++;
                }
                // Counts are rewritten after each server, so they end at the total; an empty cache
                // leaves both untouched.
                currentCameraConfig.m_dwEnableNum = (uint)i;
                currentCameraConfig.m_dwChannelNum = (uint)i;
            }


            ServerManager.GetChannelInfo(ref currentCameraConfig);

            this.PlayerConfigrautionBasket = currentCameraConfig;
        }
        /// <summary>
        /// For each assigned slot of tmp, reloads channel info into the slot at the same position
        /// of the active basket, not into tmp. The active basket needs at least as many slots as
        /// tmp.
        /// </summary>
        internal void RefreshServerInfo(CameraConfig_S tmp)
        {
            LogWriter.Write(TraceEventType.Information, $"PlayerConfigurationBasketManager::RefreshServerInfo Begin.");

            for (int i = 0; i < tmp.m_Cameras.Length; i++)
            {
                if (tmp.m_Cameras[i].m_bChannelInfo)
                {
                    ServerManager.GetChannelInfo((uint)tmp.m_Cameras[i].stCameraInfo.m_dwServerID,
                        (byte)tmp.m_Cameras[i].stCameraInfo.m_dwChannelID,
                        ref this.PlayerConfigrautionBasket.m_Cameras[i].stCameraInfo);
                }
            }
            LogWriter.Write(TraceEventType.Information, $"PlayerConfigurationBasketManager::RefreshServerInfo End.");
        }

        /// <summary>
        /// Returns the distinct server IDs of all live slots, assigned or not, in slot order. It
        /// reads the field directly, ignoring wrapper type, and throws NoteInitalizationException
        /// when no basket has been built.
        /// </summary>
        internal List<Int32> GetConfigurateBasketServerId()
        {
            if (_playerConfigrautionBasket == null)
            {
                throw new NoteInitalizationException();
            }
            var LongIds = new List<Int32>();
            foreach (var item in _playerConfigrautionBasket.m_Cameras)
            {
                var longId = item.stCameraInfo.m_dwServerID;
                if (!LongIds.Contains(longId))
                    LongIds.Add(longId);
            }
            return LongIds;
        }

        #region Genelate passket from sesion
        /// <summary>
        /// Lays assigned slots out on 16-cell 4P4 pages, skipping unassigned ones. For example, 20
        /// assigned slots give one full page plus a page with 4 filled and 12 blank cells; exactly
        /// 16 give one page without padding; none give no pages.
        /// </summary>
        internal PlayerConfiguration BuildDefaultPlayerConfig()
        {
            PlayerConfiguration result = new PlayerConfiguration();
            int pageindex = 0;
            int changeNumber = 0;
            int indexOnPage = 0;
            PlayerConfigurationPage currentPage = null;
            LayoutConfigTypes configLayout = LayoutConfigTypes.LayOut4P4;
            uint maxPageIndex = 16;
            foreach (var item in PlayerConfigrautionBasket.m_Cameras)
            {
                var camerainfo = item;
                if (!camerainfo.m_bChannelInfo)
                {
                    continue;
                }
                if (currentPage == null)
                {
                    currentPage = new PlayerConfigurationPage()
                    {
                        ConfigType = configLayout,
                        PageIndex = changeNumber.ToPageType()
                    };

                    pageindex = (int)currentPage.PageIndex;
                    changeNumber++;
                    result.Pages.Add(currentPage);
                }

                var cameraConfigInfo = PlayerConfigurationInfo.CreateNewInstance(pageindex, indexOnPage);

                cameraConfigInfo.Index = indexOnPage;
                indexOnPage++;
                cameraConfigInfo.Enable = camerainfo.m_bChannelInfo;
                cameraConfigInfo.IsZoomed = false;

                cameraConfigInfo.ServerID = (int)camerainfo.stCameraInfo.m_dwServerID;

                cameraConfigInfo.FieldID = camerainfo.stCameraInfo.m_dwFieldID;


                cameraConfigInfo.ChannelID = (int)camerainfo.stCameraInfo.m_dwChannelID;
                cameraConfigInfo.ChannelName = camerainfo.stCameraInfo.m_szChannelName.ToDefaultCodingString();
                cameraConfigInfo.ServerIP = camerainfo.stCameraInfo.m_szServerIP.ToDefaultCodingString();
                cameraConfigInfo.ServerName = camerainfo.stCameraInfo.m_szServerName.ToDefaultCodingString();
                cameraConfigInfo.SuperSlowMotion = Lib.Base.EnumExtensions.ToExactlyEnum<SuperSlowMotions>(camerainfo.stCameraInfo.m_dwSlsmSpeed);
                cameraConfigInfo.TrainID = camerainfo.stCameraInfo.m_szTrainID.ToDefaultCodingString();

                currentPage.CameraInfo.Add(cameraConfigInfo);
                // A full page is closed, so the next assigned slot opens a new one.
                if (indexOnPage >= (uint)maxPageIndex)
                {
                    indexOnPage = 0;
                    currentPage = null;
                }
            }
            // Pads the last, partly filled page with blank cells up to 16.
            if (indexOnPage != 0)
            {
                for (; indexOnPage < (uint)maxPageIndex; indexOnPage++)
                {
                    if (currentPage != null)
                    {
                        currentPage.CameraInfo.Add(PlayerConfigurationInfo.CreateNewInstance(pageindex, indexOnPage));
                    }
                }
            }

            // Counts come from the basket itself, not from the cells laid out above.
            result.ChannelNum = (int)PlayerConfigrautionBasket.m_dwChannelNum;
            result.EnableNum = (int)PlayerConfigrautionBasket.m_dwEnableNum;
            result.FixConfigLayout();
            return result;
        }
        #endregion

        /// <summary>
        /// Looks only at enabled slots, since GetRecorders defaults to those, and logs the answer.
        /// </summary>
        internal bool CheckInBusket(uint serverid, int chId)
        {
            var result = CameraConfigSExtension.GetRecorders(PlayerConfigrautionBasket).Any(
                o => o.stCameraInfo.m_dwServerID == serverid && o.stCameraInfo.m_dwChannelID == chId);
            LogWriter.Write(TraceEventType.Information, $"PlayerConfigurationBasketManager::CheckInBusket(), server id: {serverid}, chanel idx: {chId} => returns {result.ToString()}");
            return result;
        }
        /// <summary>
        /// Both copy methods use the fields directly, whatever the wrapper type.
        /// </summary>
        internal void ClonePlayerConfigraution()
        {
            this._playerConfigrautionClone = _playerConfigrautionBasket.MemoryClone();
        }
        internal void ApplyPlayerConfigraution()
        {
            this._playerConfigrautionBasket = _playerConfigrautionClone.MemoryClone();
        }
        /// <summary>
        /// Live basket, used by the property only in Current mode.
        /// </summary>
        private volatile CameraConfig_S _playerConfigrautionBasket;
        /// <summary>
        /// Working clone, used by the property in every other mode and always written by its
        /// setter.
        /// </summary>
        private volatile CameraConfig_S _playerConfigrautionClone;
        private volatile WrapperType _currentWrapperType;

        /// <summary>
        /// Only selects which object the property uses and copies nothing, so clone first if edits
        /// should start from the live basket.
        /// </summary>
        internal void SwitchWrapperType(WrapperType wrapperType)
        {
            if (this._currentWrapperType == wrapperType)
            {
                return;
            }
            this._currentWrapperType = wrapperType;
        }

        /// <summary>
        /// Places the channel into slot camaraInfo.m_dwIndex. If the channel is already enabled
        /// elsewhere, only its own slot is re-enabled and the changed flag is kept. Otherwise the
        /// target slot gets fresh channel info, is marked assigned and enabled, and change mode
        /// starts.
        /// </summary>
        internal void AdapterPlayerConfiguration(CustomCameraInfo_S camaraInfo, int serverId, int channelId)
        {
            LogWriter.Write(TraceEventType.Information, $"PlayerConfigurationBasketManager::AdapterPlayerConfiguration");
            int index = camaraInfo.m_dwIndex;
            //入れ替え
            if (this.CheckInBusket((uint)serverId, (byte)channelId))
            {
                EnableRecorderInfo(serverId, channelId);
                return;
            }
            else
            {
                ServerManager.GetChannelInfo((uint)serverId,
                       (byte)channelId,
                       ref this.PlayerConfigrautionBasket.m_Cameras[index].stCameraInfo);
                this.PlayerConfigrautionBasket.m_Cameras[index].m_bChannelInfo = true;
                this.PlayerConfigrautionBasket.m_Cameras[index].m_bChannelInfoEnable = true;
                this.EnChangeMode();
            }
        }

        /// <summary>
        /// Returns the first slot, assigned or not, that satisfies func, or the default value when
        /// none does.
        /// </summary>
        internal CustomCameraInfo_S FindNotAssionedRecorderInfo(Func<CustomCameraInfo_S, bool> func)
        {
            return CameraConfigSExtension.GetRecorders(PlayerConfigrautionBasket, justNeedDownLoad: false).FirstOrDefault(func);
        }
        internal CustomCameraInfo_S GetEmptyRecoderIndex()
        {
            return FindNotAssionedRecorderInfo(o => !o.m_bChannelInfoEnable);
        }
        internal void ExitChangeMode()
        {
            this.PlayerConfigurationIsChanged = false;
        }
        internal void RemoveRecorderInfo(int serverId, int channelId)
        {
            ModifyRecorderInfo(serverId, channelId, false);
        }
        internal void EnableRecorderInfo(int serverId, int channelId, int posIndex = -1)
        {
            ModifyRecorderInfo(serverId, channelId, true, posIndex);
        }
        /// <summary>
        /// Finds the first slot with this server and channel, enabled or not, and sets both flags
        /// of the target slot to isEnable. Without posIndex the target is the found slot. With
        /// posIndex 3 and a match whose m_dwIndex is 7, slot 3 changes and its m_dwIndex becomes 7.
        /// </summary>
        private void ModifyRecorderInfo(int serverId, int channelId, bool isEnable, int posIndex = -1)
        {
            var index = CameraConfigSExtension.GetRecorders(PlayerConfigrautionBasket, false).FirstOrDefault(o => o.stCameraInfo.m_dwServerID == serverId && o.stCameraInfo.m_dwChannelID == channelId).m_dwIndex;
            var idx = posIndex == -1 ? index : posIndex;
            this.PlayerConfigrautionBasket.m_Cameras[idx].m_bChannelInfoEnable = isEnable;
            this.PlayerConfigrautionBasket.m_Cameras[idx].m_bChannelInfo = isEnable;
            this.PlayerConfigrautionBasket.m_Cameras[idx].m_dwIndex = index;
        }

        /// <summary>
        /// Disables each enabled page cell whose server and channel match no basket slot, assigned
        /// or not; disabled cells are never re-enabled. The slot list is taken once, before the
        /// pages are walked.
        /// </summary>
        public void RefreshServerInfo(PlayerConfiguration cameraConfig)
        {

            var cloneBasket = CameraConfigSExtension.GetRecorders(PlayerConfigrautionBasket, false);
            cameraConfig.Pages.ForEach(o =>
            {
                o.CameraInfo.ForEach(
                    k =>
                    {
                        if (k.Enable)
                        {
                            k.Enable = cloneBasket.Any(m => m.stCameraInfo.m_dwServerID == k.ServerID
                            && m.stCameraInfo.m_dwChannelID == k.ChannelID);
                        }
                    }
                    );
            }
            );
        }

        internal CameraConfig_S PlayerConfigrautionBasket
        {
            // Runs under the instance lock; it returns the live basket in Current mode and the
            // clone otherwise.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_currentWrapperType == WrapperType.Current)
                {
                    return this._playerConfigrautionBasket;
                }
                return this._playerConfigrautionClone;

            }
            // In Current mode the value goes to both fields; otherwise only the clone changes.
            set
            {
                if (_currentWrapperType == WrapperType.Current)
                {
                    this._playerConfigrautionBasket = value;
                }
                this._playerConfigrautionClone = value;
            }
        }

        internal bool PlayerConfigurationIsFull
        {
            get
            {
                // True once the recorder entries built from the basket reach the supported
                // maximum.
                return CameraConfigSExtension.GetBusketRecorders(PlayerConfigrautionBasket).Count >= PlayerConfigurationManager.Instance.MaxSurportRecorder;
            }
        }
        /// <summary>
        /// Set by EnChangeMode, for example when AdapterPlayerConfiguration assigns a new slot, and
        /// cleared by ExitChangeMode.
        /// </summary>
        internal bool PlayerConfigurationIsChanged
        {
            get; private set;
        }
        /// <summary>
        /// Marks every slot of the active basket unassigned but leaves m_bChannelInfoEnable as is;
        /// does nothing when no basket is set.
        /// </summary>
        public void DisablePlayerBusket()
        {
            if (PlayerConfigrautionBasket != null)
            {
                for (int i = 0; i < PlayerConfigrautionBasket.m_Cameras.Length; i++)
                {
                    PlayerConfigrautionBasket.m_Cameras[i].m_bChannelInfo = false;
                }
            }
        }

        public void EnChangeMode()
        {
            LogWriter.Write(TraceEventType.Information, $"PlayerConfigurationBasketManager::EnChangeMode: PlayerConfigurationIsChanged = true");
            this.PlayerConfigurationIsChanged = true;
        }
    }
}
