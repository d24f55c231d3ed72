using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Lib.Base;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Controls.Message;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using ObroRen;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// One discovered LinX server: its identity, its channels and remotes, and the clips and
    /// playlists its database reported. ServerManager keeps one per serial number. The members are
    /// virtual so that tests can substitute a server.
    /// </summary>
    public class Server : IComparable<Server>
    {
        /// <summary>
        /// Highest clip position on a channel (three digits in the LSMID) and highest playlist
        /// position (two digits in the "PLnn" name).
        /// </summary>
        private const int MaxClipPos = 999;
        private const int MaxPlstPos = 99;

        private readonly object _syncLock = new object();
        private readonly List<ClipMetaData> _clips = new List<ClipMetaData>();
        private readonly List<PlayListInfo> _playLists = new List<PlayListInfo>();
        private readonly List<ChannelInfo> _channels = new List<ChannelInfo>();
        private readonly ChannelTake _channelTake = new ChannelTake();
        private readonly ServerStandardInfo _standardInfo = new ServerStandardInfo();
        private RemoteInfo[] _remotes = new RemoteInfo[0];
        private LAL_CHANNELINFO? _channelInfo;
        private bool _isConnected;
        private bool _plstLoaded;

        /// <summary>
        /// Called once the clip database of this server has been received.
        /// </summary>
        public Action OnClipDbReady;

        /// <summary>
        /// Called once the playlist database of this server has been received.
        /// </summary>
        public Action OnPlaylistDbReady;

        protected Server()
        {
            ServerName = string.Empty;
        }

        public Server(uint serverId, byte resolution, string serverName, string serverIp, uint boards, uint multicamVersion,
            LAL_CFGMODE configMode, LAL_GBEIP_AVAILABILITY gbeAvailability)
        {
            ServerId = serverId;
            Resolution = resolution;
            ServerName = serverName;
            ServerIp = serverIp;
            Boards = boards;
            MulticamVersionU32 = multicamVersion;
            ConfigMode = configMode;
            GbeAvailability = gbeAvailability;
            _standardInfo.Resolution = resolution;
        }

        #region Identity

        public virtual uint ServerId { get; set; }

        public virtual byte Resolution { get; set; }

        public virtual string ServerName { get; set; }

        /// <summary>
        /// The GbE address used for media access.
        /// </summary>
        public virtual string ServerIp { get; set; }

        public virtual string ServerMtpcIp { get; set; }

        public virtual uint Boards { get; set; }

        public virtual uint MulticamVersionU32 { get; set; }

        public virtual LAL_CFGMODE ConfigMode { get; set; }

        public virtual LAL_SERVERTYPE ServerType { get; set; }

        public virtual LAL_GBEIP_AVAILABILITY GbeAvailability { get; set; }

        public virtual uint MachineNetNumber { get; set; }

        public virtual byte SdtiConnect { get; set; }

        public virtual int ChannelCount
        {
            get { lock (_syncLock) { return _channels.Count; } }
        }

        /// <summary>
        /// Servers sort by serial number.
        /// </summary>
        public virtual int CompareTo(Server other)
        {
            return other == null ? 1 : ServerId.CompareTo(other.ServerId);
        }

        /// <summary>
        /// Takes the values of a newer discovery of the same server; clips, playlists and channels
        /// stay.
        /// </summary>
        public virtual void CopyFrom(Server server)
        {
            Resolution = server.Resolution;
            ServerName = server.ServerName;
            ServerIp = server.ServerIp;
            ServerMtpcIp = server.ServerMtpcIp;
            Boards = server.Boards;
            MulticamVersionU32 = server.MulticamVersionU32;
            ConfigMode = server.ConfigMode;
            ServerType = server.ServerType;
            GbeAvailability = server.GbeAvailability;
            MachineNetNumber = server.MachineNetNumber;
            SdtiConnect = server.SdtiConnect;
        }

        public virtual uint GetNetNumber()
        {
            return MachineNetNumber;
        }

        #endregion

        #region Connection

        /// <summary>
        /// Connects once; a connected server is left as it is. The callback runs after a successful
        /// connect.
        /// </summary>
        public virtual bool Connect(Action onConnected)
        {
            if (_isConnected)
            {
                return true;
            }
            _isConnected = LinXManager.Instance.LalConnectToServer(ServerId);
            if (_isConnected)
            {
                onConnected?.Invoke();
            }
            return _isConnected;
        }

        public virtual void DisConnect()
        {
            if (!_isConnected)
            {
                return;
            }
            _isConnected = false;
            LinXManager.Instance.LalDisconnectToServer(ServerId);
        }

        /// <summary>
        /// Asks the server for its clip and playlist databases; the answers come back through the
        /// command event parser.
        /// </summary>
        public virtual void RefreshDataBase()
        {
            RefreshClipDatabase();
            LinXManager.Instance.LalGetPlaylistDatabase(ServerId);
        }

        public virtual void RefreshClipDatabase()
        {
            LinXManager.Instance.LalGetClipDatabase(ServerId);
        }

        public virtual void NotifyClipDbReady()
        {
            OnClipDbReady?.Invoke();
        }

        public virtual void NotifyPlaylistDbReady()
        {
            OnPlaylistDbReady?.Invoke();
        }

        /// <summary>
        /// Reads the channel info from the server unless another list already holds this server's
        /// answer, then rebuilds channels, remotes and the timecode standard from it.
        /// </summary>
        public virtual LAL_CHANNELINFO? RefreshServer(LAL_CHANNELINFO? channelInfo)
        {
            if (channelInfo == null)
            {
                var serverChannelInfo = new LAL_ServerChannelInfo(ServerId);
                uint result = 1;
                if (!LinXManager.Instance.LalGetChannelInfo(ServerId, ref serverChannelInfo.pChannelInfo, ref result))
                {
                    return null;
                }
                channelInfo = serverChannelInfo.pChannelInfo;
            }

            var info = channelInfo.Value;
            lock (_syncLock)
            {
                _channelInfo = info;
                _channels.Clear();
                for (var j = 0; j < info.dwRecorderNum && j < info.channelDetail.Length; j++)
                {
                    var detail = info.channelDetail[j];
                    _channels.Add(new ChannelInfo(
                        EncodingHelper.DefaultEncoding.GetString(detail.channelName).TrimEndZero(),
                        (byte)detail.channelIndex,
                        EncodingHelper.DefaultEncoding.GetString(detail.channelUMID).TrimEndZero(),
                        detail.dwRecorderOutField, ServerIp, this.BuildServerName(), j, detail.GetServerTimeCode(),
                        detail.superlsmChannel, GbeAvailability));
                    var standard = new ServerStandardInfo
                    {
                        TimeCodeStandard_E = detail.GetServerTimeCodeStanderType(),
                        TimeCodeType_E = detail.GetServerTimeCodeType(),
                        Resolution = Resolution
                    };
                    _standardInfo.SetStandardType(standard);
                }
                if (info.remoteConfig != null)
                {
                    _remotes = info.remoteConfig.Select(r => new RemoteInfo(r.bRemoteProtocol, r.dwRemoteNumber, r.dwUserCtrlPlay, r.remoteFXMode)).ToArray();
                }
            }
            UpdateControlledChannelConfiguration();
            LogWriter.Write(TraceEventType.Information, "Server::RefreshServer Server:{0} Channels:{1} Remotes:{2}", ServerId, ChannelCount, _remotes.Length);
            return channelInfo;
        }

        #endregion

        #region Channels

        public virtual ChannelInfo GetChannel(byte ch)
        {
            lock (_syncLock)
            {
                return _channels.FirstOrDefault(c => c.ChId == ch);
            }
        }

        /// <summary>
        /// The channel whose train has this UMID.
        /// </summary>
        public virtual ChannelInfo GetChannel(string umid)
        {
            lock (_syncLock)
            {
                return _channels.FirstOrDefault(c => c.TrainId == umid);
            }
        }

        public virtual string GetTrainId(byte ch)
        {
            return GetChannel(ch)?.TrainId;
        }

        /// <summary>
        /// Fills the clip's channel values from the zero-based channel ch.
        /// </summary>
        public virtual void GetChannelInfo(ref ClipInfo stClip, byte ch)
        {
            var channel = GetChannel(ch);
            if (channel == null || stClip == null)
            {
                return;
            }
            stClip.ChannelName = channel.Name;
            stClip.TrainId = channel.TrainId;
            stClip.ServerIp = ServerIp;
            stClip.SuperlsmChannel = channel.SuperlsmChannel;
        }

        public virtual void GetChannelInfo(ref CameraInfo_S stCameraInfo, byte ch)
        {
            var channel = GetChannel(ch);
            stCameraInfo.m_dwServerID = (int)ServerId;
            stCameraInfo.m_dwChannelID = ch;
            stCameraInfo.m_dwBoard = Boards;
            if (channel == null)
            {
                return;
            }
            FillCameraInfo(ref stCameraInfo, channel);
        }

        /// <summary>
        /// Puts every channel of this server in the next camera slots of the configuration;
        /// index is shared across servers and stops at the 42 slots.
        /// </summary>
        public virtual void GetChannelInfo(ref CameraConfig_S stCameraConfig, ref int index)
        {
            // A server that was only discovered has not read its channels yet.
            if (_channelInfo == null)
            {
                RefreshServer(null);
            }
            List<ChannelInfo> channels;
            lock (_syncLock)
            {
                channels = _channels.ToList();
            }
            foreach (var channel in channels)
            {
                if (index >= stCameraConfig.m_Cameras.Length)
                {
                    return;
                }
                stCameraConfig.m_Cameras[index].stCameraInfo.m_dwServerID = (int)ServerId;
                stCameraConfig.m_Cameras[index].stCameraInfo.m_dwChannelID = channel.ChId;
                stCameraConfig.m_Cameras[index].stCameraInfo.m_dwBoard = Boards;
                FillCameraInfo(ref stCameraConfig.m_Cameras[index].stCameraInfo, channel);
                stCameraConfig.m_Cameras[index].m_bChannelInfo = true;
                stCameraConfig.m_Cameras[index].m_bChannelInfoEnable = true;
                stCameraConfig.m_dwEnableNum++;
                index++;
                stCameraConfig.m_dwChannelNum = (uint)index;
            }
        }

        private void FillCameraInfo(ref CameraInfo_S stCameraInfo, ChannelInfo channel)
        {
            stCameraInfo.m_dwFieldID = channel.FieldId;
            stCameraInfo.m_dwSlsmSpeed = channel.SuperlsmChannel;
            StructHelper.GetMCRTCFromLALTC(ref stCameraInfo.m_stTimeCode, channel.RecorderOutTc);
            stCameraInfo.m_dwTimecodeStandard = (int)channel.RecorderOutTc.TimecodeStandard_E;
            stCameraInfo.m_dwTimecodeType = (int)channel.RecorderOutTc.TimecodeType_E;
            StringHelper.CopyFrom(stCameraInfo.m_szChannelName, channel.Name);
            StringHelper.CopyFrom(stCameraInfo.m_szTrainID, channel.TrainId);
            StringHelper.CopyFrom(stCameraInfo.m_szServerIP, ServerIp);
            StringHelper.CopyFrom(stCameraInfo.m_szServerName, this.BuildServerName());
        }

        public virtual bool GetStandardType(ref ServerStandardInfo standardType)
        {
            return _standardInfo.GetStandardType(ref standardType);
        }

        /// <summary>
        /// The last LTC of the first channel.
        /// </summary>
        public virtual bool GetTimeCode(ref LAL_TIMECODE tc)
        {
            lock (_syncLock)
            {
                if (_channelInfo == null || _channelInfo.Value.dwRecorderNum == 0)
                {
                    return false;
                }
                tc = _channelInfo.Value.channelDetail[0].GetServerTimeCode();
                return true;
            }
        }

        public virtual ChannelTakeStatus UpdateChannelDetailInfo(LAL_CHANNEL_STATUS_INFO stChInfo)
        {
            lock (_syncLock)
            {
                return _channelTake.UpdateChannelDetailInfo(stChInfo);
            }
        }

        public virtual LAL_CHANNEL_DETAIL[] GetTmpChannelDetailArray()
        {
            lock (_syncLock)
            {
                return _channelTake.currentChannels.GetArray();
            }
        }

        public virtual LAL_CHANNEL_DETAIL[] GetChannelPlstArray()
        {
            lock (_syncLock)
            {
                return _channelTake.playlistChannels.GetArray();
            }
        }

        #endregion

        #region Remotes

        /// <summary>
        /// The remote of this server that the session is attached to, or null.
        /// </summary>
        private RemoteInfo GetAttachedRemote()
        {
            var remoteNumber = SessionManager.Instance.GetAttachedRemote();
            lock (_syncLock)
            {
                return _remotes.FirstOrDefault(r => r.RemoteNumber == remoteNumber);
            }
        }

        public virtual bool IsAttachedRemoteInPgmPrevMode()
        {
            var remote = GetAttachedRemote();
            return remote != null && remote.IsPgmPrevMode();
        }

        public virtual bool IsAttachedRemoteActive()
        {
            var remote = GetAttachedRemote();
            return remote != null && remote.IsActive();
        }

        public virtual int GetPgmPrvIndex()
        {
            var remote = GetAttachedRemote();
            return remote == null ? -1 : remote.GetPgmPrvIndex();
        }

        public virtual int GetFirstControlledPgmIndex()
        {
            var remote = GetAttachedRemote();
            return remote == null ? -1 : remote.GetFirstControlledPgmIndex();
        }

        /// <summary>
        /// The outputs that the take detection follows are those the attached remote controls.
        /// </summary>
        public virtual void UpdateControlledChannelConfiguration()
        {
            var remote = GetAttachedRemote();
            lock (_syncLock)
            {
                _channelTake.SetPgmPrvMode(remote != null && remote.IsPgmPrevMode());
                _channelTake.firstControlledPgmIdx = remote == null ? 0 : Math.Max(0, remote.GetFirstControlledPgmIndex());
            }
        }

        /// <summary>
        /// A user configuration change brings new remote settings; when the attached remote changed
        /// its fx mode, was deactivated or removed, the UI is told.
        /// </summary>
        public virtual void UserConfigChanged(LAL_CHANNEL_STATUS_INFO stChInfo)
        {
            var before = GetAttachedRemote();
            if (stChInfo.remoteConfig != null)
            {
                lock (_syncLock)
                {
                    _remotes = stChInfo.remoteConfig.Select(r => new RemoteInfo(r.bRemoteProtocol, r.dwRemoteNumber, r.dwUserCtrlPlay, r.remoteFXMode)).ToArray();
                }
            }
            var after = GetAttachedRemote();
            UpdateControlledChannelConfiguration();
            if (before == null)
            {
                return;
            }
            var deactivatedOrRemoved = after == null || (before.IsActive() && !after.IsActive());
            if (deactivatedOrRemoved || before.HasRemoteFxModeChanged(after))
            {
                MessageSender.SendMessage(new RemoteFxmodeChangedMessage(deactivatedOrRemoved));
            }
        }

        #endregion

        #region Clips

        public virtual void AddClip(ClipMetaData stClip)
        {
            lock (_syncLock)
            {
                var existing = _clips.FindIndex(c => c._umidField == stClip._umidField);
                if (existing >= 0)
                {
                    _clips[existing] = stClip;
                }
                else
                {
                    _clips.Add(stClip);
                }
            }
        }

        /// <summary>
        /// Removes the clip at this position and channel: the server removed it (createFailed false)
        /// or creating it failed (true).
        /// </summary>
        public virtual void RemoveClip(uint pos, byte ch, bool createFailed)
        {
            lock (_syncLock)
            {
                _clips.RemoveAll(c => c._posField == pos && c._chField == ch);
            }
            LogWriter.Write(TraceEventType.Information, "Server::RemoveClip Server:{0} Pos:{1} Channel:{2} CreateFailed:{3}", ServerId, pos, ch, createFailed);
        }

        public virtual void UpdateClip(ClipMetaData stClip)
        {
            lock (_syncLock)
            {
                var clip = _clips.FirstOrDefault(c => c._umidField == stClip._umidField);
                if (clip == null)
                {
                    _clips.Add(stClip);
                    return;
                }
                clip.SetClipInfo(stClip._netNumberField, stClip._nameField, stClip._sourceUmidField, stClip._umidField, stClip._lsmidField,
                    stClip._tcInField, stClip._fieldInField, stClip._outField, stClip._superlsmChannelField, stClip._shortInOffsetField,
                    stClip._shortOutOffsetField, stClip._keywordArray, stClip.ArchiveStatus);
            }
        }

        public virtual void ClearClipList()
        {
            lock (_syncLock)
            {
                _clips.Clear();
            }
        }

        public virtual ClipMetaData FindClip(string umid)
        {
            if (umid.IsNullOrEmpty())
            {
                return null;
            }
            lock (_syncLock)
            {
                return _clips.FirstOrDefault(c => c._umidField == umid);
            }
        }

        public virtual ClipMetaData GetClip(string umid)
        {
            return FindClip(umid);
        }

        public virtual ClipMetaData GetClipInfo(uint pos, byte ch)
        {
            lock (_syncLock)
            {
                return _clips.FirstOrDefault(c => c._posField == pos && c._chField == ch);
            }
        }

        public virtual bool GetClipInfo(string strUmid, ref uint serverid, ref string strTrainId, ref string strName, ref byte bCh)
        {
            var clip = FindClip(strUmid);
            if (clip == null)
            {
                return false;
            }
            serverid = ServerId;
            strName = clip._nameField;
            bCh = clip._chField;
            // The clip's channel is a letter ('A' for channel 0).
            strTrainId = GetTrainId((byte)(clip._chField - 65));
            return true;
        }

        /// <summary>
        /// Sets the out timecode of every clip that does not have one yet.
        /// </summary>
        public virtual void RefreshTcOut()
        {
            List<ClipMetaData> clips;
            lock (_syncLock)
            {
                clips = _clips.ToList();
            }
            foreach (var clip in clips)
            {
                clip.SetTcOut();
            }
        }

        /// <summary>
        /// The first free clip position on the channel (a letter, 'A' for the first), from
        /// startPos on; 0 when the channel is full.
        /// </summary>
        public virtual int GetUseableClipPos(byte ch, int startPos = 1)
        {
            lock (_syncLock)
            {
                var used = new HashSet<uint>(_clips.Where(c => c._chField == ch).Select(c => c._posField));
                for (var pos = Math.Max(1, startPos); pos <= MaxClipPos; pos++)
                {
                    if (!used.Contains((uint)pos))
                    {
                        return pos;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The timecode type of the clip's in-point; NONE for an unknown clip.
        /// </summary>
        public virtual LAL_TIMECODE_TYPE GetTimeCodeType(string umid)
        {
            var clip = FindClip(umid);
            return clip == null ? LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_NONE : clip._tcInField.TimecodeType_E;
        }

        /// <summary>
        /// Sets the clip's timecode standard and type on tcIn and returns its LSMID; null for an
        /// unknown clip.
        /// </summary>
        public virtual string GetTimeCodeType(string umid, ref LAL_TIMECODE tcIn)
        {
            var clip = FindClip(umid);
            if (clip == null)
            {
                return null;
            }
            tcIn.TimecodeType_E = clip._tcInField.TimecodeType_E;
            tcIn.TimecodeStandard_E = clip._tcInField.TimecodeStandard_E;
            return clip._lsmidField;
        }

        #endregion

        #region Playlists

        public virtual void AddPlayList(PlayListInfo stPlayList)
        {
            lock (_syncLock)
            {
                _playLists.RemoveAll(p => p._posField == stPlayList._posField);
                _playLists.Add(stPlayList);
            }
        }

        public virtual void RemovePlayList(ushort pos)
        {
            lock (_syncLock)
            {
                _playLists.RemoveAll(p => p._posField == pos);
            }
        }

        public virtual void ClearPlayList()
        {
            lock (_syncLock)
            {
                _playLists.Clear();
            }
        }

        public virtual PlayListInfo FindPlayList(uint pos)
        {
            lock (_syncLock)
            {
                return _playLists.FirstOrDefault(p => p._posField == pos);
            }
        }

        public virtual bool IsPlstExistOnServer(int pos)
        {
            return FindPlayList((uint)pos) != null;
        }

        public virtual void SetPlstLoaded(bool loaded)
        {
            _plstLoaded = loaded;
        }

        /// <summary>
        /// The first free playlist position; 0 before the playlist database is loaded or when all
        /// positions are taken.
        /// </summary>
        public virtual int GetUseablePlyPos()
        {
            if (!_plstLoaded)
            {
                return 0;
            }
            lock (_syncLock)
            {
                for (var pos = 1; pos <= MaxPlstPos; pos++)
                {
                    if (_playLists.All(p => p._posField != pos))
                    {
                        return pos;
                    }
                }
            }
            return 0;
        }

        #endregion
    }
}
