/*
 * Declares the contract for reading and changing the player configuration: pages identified by
 * PageType, each page's LayoutConfigTypes, and the recorder and camera assignments placed on them.
 * Callers name a camera slot in several ways: page plus RecorderIdentity, RecorderIdentity alone,
 * server IP plus train id strings, page plus identity string, or page index plus camera index.
 * Servers are named by an int id almost everywhere, but by a uint in one IsAssociated overload.
 * Members cover loading sessions, cloning, applying, rolling back and saving a configuration, but
 * the interface itself enforces no order between them.
 */
namespace MultiCameraReview.Common
{
    using MultiCameraReview.Core.MediaToolKit.LayerManager;
    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core;
    using System.Collections.Generic;
    using System.Windows.Input;

    /// <summary>
    /// PlayerConfiguration manager (interface for Client-side view model, workspace window model and Dialog Manager)
    /// </summary>
    public interface IPlayerConfigurationManager
    {
        ThreadSafeObservableCollection<PageTypeEntity> DefaultPages
        {
            get;
        }

        bool ConfigIsChanged { get; set; }

        bool IsSelectAll { get; }

        bool IsEmptyConfig { get; }

        /// <summary>
        /// The config is passed by ref, so an implementation can change or replace the caller's own
        /// variable, and the caller sees that result after the call.
        /// </summary>
        void CheckServerInfo(ref CameraConfig_S config);

        CameraConfig_S PlayerConfigrautionBasket { get; }

        string GetChannelName(int serverid, int channelId);

        bool AssionedMaxRecorder { get; }

        bool PlayerConfigurationIsChanged { get; }

        /// <summary>
        /// Two overloads: this one takes a uint server id with a channel id, while the next takes a
        /// single int named serverIP.
        /// </summary>
        bool IsAssociated(uint serverId, int channleId);

        bool IsAssociated(int serverIP);
        void SetAssociatedServer();
        void ClearAssociatedChannels();

        int MaxSurportRecorder { get; }

        void BuildConfigurateBasket();

        bool InConfig(int serverId);
        /// <summary>
        /// The channel id is a byte here, so only channel ids 0 to 255 can be checked.
        /// </summary>
        bool CheckInConfig(int serverId, byte chId);
        bool CheckInConfig(int serverId);
        List<int> GetConfiguratedServerIds();

        void ChangeServerName(int serverId, string serverName);

        void RemoveRecoderMapping(RecorderInfo dataInfo, int index, PageType page);

        void Save(bool isClone);
        void MappingRecoderInfo(MappingInfo newValue, PageType page);
        void LoadLastSession();
        void LoadCustomSession(PlayerConfiguration configuration);
        PlayerConfigurationPage GetConfiguration(PageType page);

        void RemoveConfigPage(PageTypeEntity removePage);

        void FixPlayerConfig();

        void UpdateCamaraConfigLayoutName(PageType identifier, string editValue);

        void InsertNewPage(PageType pageType, string displayName);

        void StartNewConfig();

        LayoutConfigTypes GetLayOutConfig(PageType pageIndex);

        /// <summary>
        /// Callers that omit the argument get false for isSettoSetting.
        /// </summary>
        PlayerConfiguration BuildDefaultPlayerConfig(bool isSettoSetting = false);

        string GetServerName(int serverId);
        void RefreshPlayerConfig();

        void DisablePlayerBusket();

        void EnChangeMode();
        void ExiPlayerChangeMode();
        void RollBackConfiguration();

        ThreadSafeObservableCollection<PageTypeEntity> BuildDefaultPages();

        void SavePageHeader(ThreadSafeObservableCollection<PageTypeEntity> enabledPages);

        void ChangeChannelName(int serverId, int channleId, string newChannleName);

        PlayerConfigurationCameraInfo GetCamarInfo(PageType page, RecorderIdentity recorderIdentity);

        PlayerConfigurationCameraInfo GetCamarInfo(RecorderIdentity recorderIdentity);

        ChannelInfo GetChannelInfo(RecorderIdentity pageIdentifier);

        void ClonePlayerConfig();

        void ApplyNewConfig();

        bool IsConfigChanged(LayoutConfigTypes layoutConfigType, PageType pageIdentifier);

        void ResetDefaultPlayerConfig();

        PlayerConfigurationCameraInfo GetCamarInfoByIndentity(PageType pageIdentifier, string indentity);

        void ClearAllIndex();

        void ResetPlayerConfig();

        void FreeCloneConfig();
        void ApplyNewLayoutConfig(PageType currentPagetype, LayoutConfigTypes currentConfig);

        void RemoveDisconnectedServer();

        PlayerConfiguration GetCurrentCameraConfig();

        /// <summary>
        /// Maps a key and modifier pair to a page; PageType pairs F1 with PageOne and Shift+F1 with
        /// PageEleven, so the modifier matters as much as the key.
        /// </summary>
        PageType GetPageConfig(Key reoutedKey, ModifierKeys modifierKeys);

        int GetPageCount();

        bool IsMaxPage(PageType currentPage);

        /// <summary>
        /// Page-scoped overload of the parameterless ResetPlayerConfig above.
        /// </summary>
        void ResetPlayerConfig(PageType pageIdentifier);

        bool IsEmptyPageConfig(PageType pageIdentifier);

        void ClearDefaultPages();

        bool IsAssionedWithIndex(int page, int index);

        /// <summary>
        /// This overload and the next differ only by parameter types: two strings select lookup by
        /// server IP and train id, and two ints select lookup by page index and camera index.
        /// </summary>
        PlayerConfigurationCameraInfo GetCamarInfo(string serverIp, string trainId);

        PlayerConfigurationCameraInfo GetCamarInfo(int pageIndex, int camraIndex);

        void RefreshServerInfo();

        void SwitchWrappertype(MultiCameraReview.Core.MediaToolKit.WrapperType wrapperType);
    }
}
