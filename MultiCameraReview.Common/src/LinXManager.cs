/*
 * Wraps one LAL interface object in a process-wide singleton and turns the program's ClipInfo and
 * StoryBoard objects into LAL command structs for LinX servers. The expected order is
 * SetLalObject, then Initialize, then discovery or LalConnectToServer, then the clip and playlist
 * commands, and finally UnInitialize. Most command methods follow the same pattern: allocate the
 * struct with StructHelper.AllocMemory, fill it from the caller's object and from ServerManager
 * lookups (positions, timecode type, clip metadata), send it, set state flags on the ClipInfo or
 * StoryBoard, and log. Events raised by the LAL object are routed to LinXEventParser rather than
 * handled here.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Lib.Base;
using Lib.Common.Time;
using Lib.LinXApi;
using MultiCameraReview.Core.Helper;
using ObroRen;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Every member works on the single LAL object held in _lalObject. That field is dereferenced
    /// without a null check, so SetLalObject must run before any other member.
    /// </summary>
    public class LinXManager
    {
        /// <summary>
        /// Guards the lazy creation of the singleton and also serializes LalGetChannelInfo. A
        /// channel-info query and the first access to Instance can therefore wait on each other.
        /// </summary>
        private static readonly object SyncLock = new object();
        private static LinXManager _instance;
        /// <summary>
        /// Uses double-checked locking. The outer null test skips the lock once the instance
        /// exists, and the inner test stops two threads that both saw null from each creating their
        /// own manager.
        /// </summary>
        public static LinXManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LinXManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Assigned only by SetLalObject; every LAL call in this class goes through it.
        /// </summary>
        private QUAVOVEX_LALComInterface _lalObject;

        /// <summary>
        /// The program hands the LAL object over before Initialize; its three callbacks go to
        /// LinXEventParser.
        /// </summary>
        public void SetLalObject(QUAVOVEX_LALComInterface lalObject)
        {
            // Handlers are added with +=, so passing the same object a second time subscribes them
            // again and each event then reaches LinXEventParser twice.
            _lalObject = lalObject;
            _lalObject.LAL_ServerEventCB += LinXEventParser.GetInstance().LinX_ServerEventCB;
            _lalObject.LAL_ChanneEventCB += LinXEventParser.GetInstance().LinX_ChanneEventCB;
            _lalObject.LAL_CommandEventCB += LinXEventParser.GetInstance().LinX_CommandEventCB;
        }
        public bool Initialize()
        {
            uint result;
            // Starts the LinX V1 plugin with a log directory. The status arrives in result: 0
            // means started, and any other value is logged as an error and makes Initialize return
            // false.
            _lalObject.LALStartWork(LAL_enPluginType.LAL_Type_LinX_V1, "C:\\TORBETORLogs\\MultiReview", out result);
            if (result != 0)
            {
                LogWriter.Write(TraceEventType.Error, "LinXManager::LALStartWork Failed!");
                return false;
            }
            return true;
        }

        public void LalDiscoverAllServer(out LAL_SERVERINFO_LIST pServerInfo)
        {
            // The call fills pServerInfo for the caller; only the discovered count is logged here.
            _lalObject.LALDiscoverAllServer(out pServerInfo, true);
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALDiscoverAllServer ServerNum:{0}", pServerInfo.dwDiscoveryNum);
        }

        public uint LalGetBoardType(LAL_SERVERINFO serverInfo)
        {
            uint result = 0;
            // The board type is queried by the server's pIpAddress_MTPC field. result starts at 0
            // and holds whatever the call writes.
            _lalObject.LALGetBoardType(serverInfo.pIpAddress_MTPC, out result);
            return result;
        }

        public bool UnInitialize()
        {
            // The event parser is unloaded before the plugin stops. The method returns true
            // whatever LALStopWork does.
            LinXEventParser.GetInstance().UnLoad();

            LogWriter.Write(TraceEventType.Information, "LinXManager::LALStopWork");
            _lalObject.LALStopWork(LAL_enPluginType.LAL_Type_LinX_V1);
            return true;
        }

        public bool LalConnectToServer(uint iServerId)
        {
            // The server is selected by serial number, with iServerId used as that serial. The
            // channel control connection stays closed, while the database and management
            // connections and playlist sync are requested.
            var initializeParm = new LAL_INITIALIZE_PARAM
            {
                serverInfo = { SerialNumber_U32 = iServerId },
                bOpenChannelControlConnection = 0,
                bOpenDatabaseConnection = 1,
                bOpenManagementConnection = 1,
                bSyncPlaylist = 1
            };
            uint result;

            try
            {
                LAL_SERVERPARAM pParam;
                // The returned server parameters are discarded; success is judged only by result.
                _lalObject.LALConnectToServer(ref initializeParm, out pParam, out result);
            }
            catch (Exception ex)
            {
                // An exception is logged at Information level and reported as false, the same as a
                // nonzero result.
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALConnectToServer Failed:" + iServerId + " Exception:" + ex.Message);
                return false;
            }

            if (result == 0)
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALConnectToServer Succeeded:" + iServerId);
                return true;
            }
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALConnectToServer Failed:" + iServerId + " Ret:" + result);
            return false;
        }

        public void LalDisconnectToServer(uint iServerId)
        {
            // The disconnect runs on a background task, so the method returns at once. The status
            // in num is never looked at, and the caller cannot tell when or whether the disconnect
            // finished.
            Task.Factory.StartNew(delegate
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALDisconnectToServer Server:{0}", iServerId);
                uint num;
                _lalObject.LALDisconnectToServer(iServerId, out num);
            });
        }

        public bool LalGetChannelInfo(uint serverId, ref LAL_CHANNELINFO pChannelInfo, ref uint nRes)
        {
            // The lookup and its log line run under SyncLock, so only one channel-info request is
            // in flight at a time.
            lock (SyncLock)
            {
                try
                {
                    _lalObject.LALGetChannelInfo(serverId, out pChannelInfo, out nRes);
                    LogWriter.Write(TraceEventType.Information, "LinXManager::LALGetChannelInfo Server:{0} Ret:{1} ChannelId:{2} RecorderId:{3} SDTIConnected:{4}", serverId, nRes, pChannelInfo.dwPlayerNum, pChannelInfo.dwRecorderNum, pChannelInfo.bSDTIConnected);
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged. The method still returns through the nRes check
                    // below, using whatever value nRes holds.
                    LogWriter.Write(TraceEventType.Information, "LinXManager::LALGetChannelInfo Exception:" + ex);
                }
                // Returns true only when nRes is 0 after the call, for example false for nRes 5.
                return nRes == 0;
            }
        }

        public void LalGetClipDatabase(uint uServerId)
        {
            var command = default(LAL_COMMAND_DATABASE);
            // AllocMemory prepares the struct before any field is set. Most command builders here
            // use the same default, allocate, fill, send order, and writing fields first would
            // risk them being overwritten by the allocation.
            StructHelper.AllocMemory(ref command);
            command.dwServerID = uServerId;
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALGetClipDatabase Server:{0}", uServerId);
            // Nothing is returned or checked after sending; the method only issues the request.
            _lalObject.LALGetClipDatabase(ref command);
        }

        public void LalGetPlaylistDatabase(uint uServerId, string tag = "")
        {
            LAL_COMMAND_DATABASE command = default(LAL_COMMAND_DATABASE);
            StructHelper.AllocMemory(ref command);

            command.dwServerID = uServerId;
            // The optional tag, empty by default, is copied into sztag alongside the server id.
            StringHelper.CopyFrom(command.sztag, tag);

            LogWriter.Write(TraceEventType.Information, "LinXManager::LALGetPlaylistDatabase Server:{0} {1}.", uServerId, tag);
            _lalObject.LALGetPlaylistDatabase(ref command);
        }

        public void LalReSynSpecialPlaylist(StoryBoard storyBoard)
        {
            // A null storyboard is ignored and nothing is sent.
            if (storyBoard == null) { return; }

            LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST command = default(LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST);
            StructHelper.AllocMemory(ref command);

            command.dwServerID = storyBoard.Serverid;
            // The playlist is identified by the storyboard's Umid, and StoryBoardGuid is carried
            // as the tag.
            StringHelper.CopyFrom(command.playlistID, storyBoard.Umid);
            StringHelper.CopyFrom(command.sztag, storyBoard.StoryBoardGuid);

            LogWriter.Write(TraceEventType.Information, "LinXManager::LALReSynSpecialPlaylist Server:{0}, PlaylistUmid:{1}",
                command.dwServerID, storyBoard.Umid);
            _lalObject.LALReSynSpecialPlaylist(ref command);
        }

        private string GetClipName(ClipInfo stClip)
        {
            var autoClipTemplate = SessionManager.Instance.GetAutoClipNaming();
            var config = autoClipTemplate.Content;
            // Chooses the name from the session's auto-naming template. A custom template returns
            // its Content text. Otherwise, Content equal to "Recorder name" yields the clip's
            // ChannelName, and any other Content yields an empty string. Example: non-custom
            // Content "Recorder name" with ChannelName "CAM B" gives "CAM B".
            var clipRealName = autoClipTemplate.IsCustom
                ? autoClipTemplate.Content
                : (config == "Recorder name" ? stClip.ChannelName : string.Empty);
            return clipRealName;
        }

        public bool LalCreateClip(ref ClipInfo stSourceClip)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALCreateClip {0}", stSourceClip.ClipName);
            // A return of 0 means no usable clip position, and the method stops before sending.
            // ChannelId is passed by ref, so the lookup may change it, and the changed value is
            // used as the destination camera below.
            var u32ClipPos = ServerManager.GetUseableClipPos(stSourceClip.SourceServerId, ref stSourceClip.ChannelId);
            if (u32ClipPos == 0)
            {
                LogWriter.Write(TraceEventType.Information,
                    @"LinXManager::LALCreateClip GetUseableClipPos returned false. Server:{0} {1} Clip:{2}",
                    stSourceClip.SourceServerId, stSourceClip.ChannelId, stSourceClip.ClipGuid);
                return false;
            }

            var command = default(LAL_COMMAND_MANAGEMENT_CLIP_CREATE);
            StructHelper.AllocMemory(ref command);

            command.dwServerID = stSourceClip.SourceServerId;
            // tcIn is parsed from the clip's in point and then handed to GetTimeCodeType by ref.
            // The length calculation below reads tcIn.TimecodeStandard_E only after that call.
            StringHelper.GetTimeCodeFromString(stSourceClip.TcInTimeCode, ref command.tcIn);
            ServerManager.GetTimeCodeType(stSourceClip.SourceServerId, stSourceClip.ClipUmid, ref command.tcIn);

            // This all-ones 32-bit value stays as dwOut when TcOut is the empty string.
            ulong len = 0xFFFFFFFF;
            if (stSourceClip.TcOut != string.Empty)
            {
                // With a nonempty TcOut, the length is the LAL subtraction between in and out. If
                // TcOutTimeCode is null, LalTcAndTcOperation returns 0 and dwOut becomes 0.
                len = LalTcAndTcOperation(stSourceClip.TcInTimeCode, stSourceClip.TcOutTimeCode, command.tcIn.TimecodeStandard_E,
                    LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUB);
            }

            // The ulong result is truncated to 32 bits; the default 0xFFFFFFFF casts to
            // 4294967295.
            command.dwOut = (uint)len;

            // OverrideDefaultAutoName keeps the caller's ClipName. Otherwise the name comes from
            // GetClipName and may be empty.
            var clipRealName = stSourceClip.OverrideDefaultAutoName ? stSourceClip.ClipName : GetClipName(stSourceClip);
            StringHelper.CopyFrom(command.name, clipRealName);

            // The resolved name is written back, so a later LalEditClip sends the same name that
            // was created.
            stSourceClip.ClipName = clipRealName;

            StringHelper.CopyFrom(command.clipSourceID, stSourceClip.ClipUmid);
            StringHelper.CopyFrom(command.sztag, stSourceClip.ClipGuid);

            // DesServerId is set to the source server because LalEditClip looks the clip up by
            // DesServerId. Pos records the slot chosen above.
            stSourceClip.DesServerId = stSourceClip.SourceServerId;
            stSourceClip.Pos = u32ClipPos;

            // An explicit destination is sent: camera is the channel, the LSM number is the free
            // position, and the machine number is 0.
            command.bSpecifyDestination = 1;
            command.destinationLSMID.dwCamera = stSourceClip.ChannelId;
            command.destinationLSMID.dwNumLsm = u32ClipPos;
            command.destinationLSMID.dwNumMachine = 0;

            _lalObject.LALCreateClip(ref command);
            // AddToPL and AddToPLSuccess are reset so that LalAddElementToPlaylist, which skips
            // clips already flagged AddToPL, will send this new clip to a playlist.
            stSourceClip.Created = true;
            stSourceClip.AddToPL = false;
            stSourceClip.AddToPLSuccess = false;

            LogWriter.Write(TraceEventType.Information,
                @"LinXManager::LALCreateClip Succeeded. Server:{0} Name:{1} ClipPos:{2} Channel:{3} TcIn:{4} Clip:{5}",
                command.dwServerID, clipRealName, u32ClipPos, stSourceClip.ChannelId, StringHelper.ToTcString(command.tcIn), stSourceClip.ClipGuid);
            // True means only that the create command was sent; no result from LALCreateClip is
            // read.
            return true;
        }

        /// <summary>
        /// Creates a clip with a fixed long length instead of one derived from TcOut, using the
        /// same position lookup and destination as LalCreateClip.
        /// </summary>
        public bool LalCreateGrowingClip(ref ClipInfo stSourceClip)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALCreateGrowingClip {0}", stSourceClip.ClipName);
            var u32ClipPos = ServerManager.GetUseableClipPos(stSourceClip.SourceServerId, ref stSourceClip.ChannelId);
            if (u32ClipPos == 0)
            {
                LogWriter.Write(TraceEventType.Information,
                    @"LinXManager::LALCreateClip GetUseableClipPos returned false. Server:{0} Channel:{1} ClipGuid:{2}",
                    stSourceClip.SourceServerId, stSourceClip.ChannelId, stSourceClip.ClipGuid);
                return false;
            }

            var command = default(LAL_COMMAND_MANAGEMENT_CLIP_CREATE);
            StructHelper.AllocMemory(ref command);

            command.dwServerID = stSourceClip.SourceServerId;
            StringHelper.GetTimeCodeFromString(stSourceClip.TcInTimeCode, ref command.tcIn);
            ServerManager.GetTimeCodeType(stSourceClip.SourceServerId, stSourceClip.ClipUmid, ref command.tcIn);

            // 5 * 3600 = 18000 seconds, so the end point is five hours after the in point. The
            // length between the two points is computed with the non-drop subtraction.
            var l24H = stSourceClip.TcInTimeCode.AddSeconds(5 * 3600L);
            uint len = (uint)LalTcAndTcOperation(stSourceClip.TcInTimeCode, l24H,
                command.tcIn.TimecodeStandard_E, LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBNODROP);
            command.dwOut = len;

            // The name is always the channel name; neither the naming template nor
            // OverrideDefaultAutoName applies here.
            var clipRealName = stSourceClip.ChannelName;
            StringHelper.CopyFrom(command.name, clipRealName);

            StringHelper.CopyFrom(command.clipSourceID, stSourceClip.ClipUmid);
            StringHelper.CopyFrom(command.sztag, stSourceClip.ClipGuid);

            stSourceClip.DesServerId = stSourceClip.SourceServerId;
            stSourceClip.Pos = u32ClipPos;

            command.bSpecifyDestination = 1;
            command.destinationLSMID.dwCamera = stSourceClip.ChannelId;
            command.destinationLSMID.dwNumLsm = u32ClipPos;
            command.destinationLSMID.dwNumMachine = 0;
            _lalObject.LALCreateClip(ref command);
            // Only Created is set. Unlike LalCreateClip, the AddToPL flags are left as they were.
            stSourceClip.Created = true;
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALCreateGrowingClip suceeded. Server:{0} Name:{1} Position:{2} Channel:{3} TcIn:{4} Length:{5}", 
                command.dwServerID, clipRealName, u32ClipPos, stSourceClip.ChannelId, StringHelper.ToTcString(command.tcIn), len);
            return true;
        }

        public void SetArchiveStatus(ClipInfo clipInfo, LAL_ARCHIVE_STATUS status = LAL_ARCHIVE_STATUS.ToArchive)
        {
            // Does nothing for a null clip or when the status is already the requested one, so
            // repeated calls send no extra edits.
            if (clipInfo == null || status == clipInfo.ArchiveStatus) { return; }

            clipInfo.ArchiveStatus = status;
            // If the edit is not sent, the status becomes Unchanged rather than going back to its
            // earlier value. Example: the clip's metadata is missing, LalEditClip returns false,
            // and ArchiveStatus ends as Unchanged.
            if (!LalEditClip(clipInfo))
            {
                clipInfo.ArchiveStatus = LAL_ARCHIVE_STATUS.Unchanged;
            }
        }

        /// <summary>
        /// Sends the clip's name, keywords and archive status while keeping the short in and out
        /// offsets the server already has.
        /// </summary>
        public bool LalEditClip(ClipInfo stSourceClip)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditClip {0}", stSourceClip.ClipName);
            var command = default(LAL_COMMAND_MANAGEMENT_CLIP_EDIT);
            StructHelper.AllocMemory(ref command);

            // must sync clip.
            var mcrLog = ServerManager.GetClip(stSourceClip.DesServerId, stSourceClip.ClipUmid);
            // The clip must be known under DesServerId; if it is not, the method returns false
            // before anything is sent.
            if (mcrLog == null)
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditClip ClipMetadata is null");
                return false;
            }

            command.dwServerID = stSourceClip.DesServerId;
            // The short in and out offsets are copied from the server's clip metadata, not from
            // ClipInfo, so this edit resends the current marks unchanged.
            command.dwShortIn = mcrLog._shortInOffsetField;
            command.dwShortOut = mcrLog._shortOutOffsetField;

            var clipRealName = stSourceClip.ClipName;
            StringHelper.CopyFrom(command.name, clipRealName);
            StringHelper.CopyFrom(command.clipID, stSourceClip.ClipUmid);
            StringHelper.CopyFrom(command.sztag, stSourceClip.ClipGuid);
            
            ClipInfoExt.GetKeywords(stSourceClip, ref command.keywordArray); //put keyword into command

            // ArchiveStatus is sent on every edit; SetArchiveStatus depends on this to push a
            // status change.
            command.dwXfileStatus = stSourceClip.ArchiveStatus;
            _lalObject.LALEditClip(ref command);
            stSourceClip.Created = true;
            // The log reads KeywordArray entries 0 to 4, so the array must hold at least five
            // entries. A shorter array throws here after the edit was already sent.
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditClip succeeded. ServerID:{0} Name:{1} ShortIn:{2} ShortOut:{3} Clip:{4} Tag:{5} XFileStatus:{6} Keywords:{7}, {8}, {9}, {10}, {11}", 
                command.dwServerID, clipRealName, command.dwShortIn, command.dwShortOut, stSourceClip.ClipUmid, stSourceClip.ClipGuid, command.dwXfileStatus,
                stSourceClip.KeywordArray[0], stSourceClip.KeywordArray[1], stSourceClip.KeywordArray[2], stSourceClip.KeywordArray[3], stSourceClip.KeywordArray[4]);
            return true;
        }

        public bool LalStopClipCreation(ref ClipInfo stSourceClip)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALStopClipCreation {0}", stSourceClip.ClipName);
            var command = default(LAL_COMMAND_MANAGEMENT_CLIP_STOPCREATION);
            StructHelper.AllocMemory(ref command);

            StringHelper.CopyFrom(command.sztag, stSourceClip.ClipGuid);
            command.dwServerID = stSourceClip.SourceServerId;
            // TcOutTimeCode is nullable. Without a value, tcOutDestination keeps its allocated
            // contents and only passes through the timecode-type lookup below.
            if (stSourceClip.TcOutTimeCode != null)
            {
                StringHelper.GetTimeCodeFromString(stSourceClip.TcOutTimeCode.Value, ref command.tcOutDestination);
            }
            // Runs in both cases, so the out timecode is always stamped using the clip's timecode
            // information from the server.
            ServerManager.GetTimeCodeType(stSourceClip.SourceServerId, stSourceClip.ClipUmid, ref command.tcOutDestination);
            StringHelper.CopyFrom(command.clipID, stSourceClip.ClipUmid);

            _lalObject.LALStopClipCreation(ref command);
            // Edit is set right after sending; the method returns true without reading any result.
            stSourceClip.Edit = true;
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALStopClipCreation succeeded. Server:{0} Umid:{1} Channel:{2} TcOut:{3}",
                command.dwServerID, stSourceClip.ClipUmid, stSourceClip.ChannelId, stSourceClip.TcOut);
            return true;
        }

        public void LalDeleteClip(ClipInfo stSourceClip)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALDeleteClip start {0}", stSourceClip.ClipName);
            var command = default(LAL_COMMAND_MANAGEMENT_CLIP_REMOVE);
            StructHelper.AllocMemory(ref command);

            // Deletion is addressed by SourceServerId. After LalCreateClip this equals
            // DesServerId.
            command.dwServerID = stSourceClip.SourceServerId;
            StringHelper.CopyFrom(command.sztag, stSourceClip.ClipGuid);
            StringHelper.CopyFrom(command.clipID, stSourceClip.ClipUmid);
            
            _lalObject.LALDeleteClip(ref command);
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALDeleteClip succeeded. Server:{0} Umid:{1} Channel:{2} Pos:{3}", 
                command.dwServerID, stSourceClip.ClipUmid, stSourceClip.ChannelId, stSourceClip.Pos);
        }

        public void LalCreatePlaylist(StoryBoard storyBoard)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALCreatePlaylist {0}", storyBoard.PlstName);
            // A position of 0 or less aborts before the storyboard is changed or anything is sent.
            var plstPos = ServerManager.GetUseablePlyPos();
            if (plstPos <= 0)
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALCreatePlaylist GetDesPos returned 0");
                return;
            }

            storyBoard.DesPos = plstPos;
            // The playlist name is "PL" followed by the position padded to two digits: 7 gives
            // "PL07", 12 gives "PL12", and 123 gives "PL123".
            storyBoard.PlstName = $"PL{plstPos:D2}";
            // Created-success is cleared while Created is set below before sending, so the
            // storyboard is marked created without any confirmation read here.
            storyBoard.SetCreatedSuccess(false);

            var command = default(LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE);
            StructHelper.AllocMemory(ref command);

            // Playlists are always created on the attached server. The same id is stored as the
            // storyboard's Serverid, which delete, header edit, resync and preload use later.
            command.dwServerID = ServerManager.GetAttachedServerId();
            command.bSpecifyDestination = 1;
            command.dwDestinationLSMID = (uint)plstPos;
            StringHelper.CopyFrom(command.name, storyBoard.PlstName);
            storyBoard.Created = true;
            storyBoard.Serverid = ServerManager.GetAttachedServerId();

            _lalObject.LALCreatePlaylist(ref command);
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALCreatePlaylist succeeded. Server:" + command.dwServerID + " PlstPos:" + command.dwDestinationLSMID);
        }

        public void LalDeletePlaylist(StoryBoard storyBoard)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALDeletePlaylist {0}", storyBoard.PlstName);
            var command = default(LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVE);
            StructHelper.AllocMemory(ref command);

            // The playlist is addressed by its position, Umid and Serverid. The position comes
            // from DesPos, which LalCreatePlaylist sets.
            command.playlistLSMPos = (uint)storyBoard.DesPos;
            StringHelper.CopyFrom(command.playlistID, storyBoard.Umid);
            command.dwServerID = storyBoard.Serverid;

            _lalObject.LALDeletePlaylist(ref command);
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALDeletePlaylist succeeded. Name:" + storyBoard.PlstName + " Umid:" + storyBoard.Umid);
        }

        public bool LalRemoveElementInPlaylist(uint serverId, string playlistId, int elementIndex, string clipGuid)
        {
            try
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALRemoveElementInPlaylist Playlist:{0}", playlistId);
                // if index is less than 0, it means the item does not exist.
                if (elementIndex < 0)
                {
                    LogWriter.Write(TraceEventType.Information, "LinXManager::LALRemoveElementInPlaylist ElementIndex < 0 ");
                    return false;
                }

                var command = default(LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVEELEMENT);
                StructHelper.AllocMemory(ref command);

                StringHelper.CopyFrom(command.sztag, clipGuid);
                StringHelper.CopyFrom(command.playlistID, playlistId);

                command.dwServerID = serverId;
                // Equal first and last indexes remove exactly one element. For example, index 3
                // sends the range 3 to 3.
                command.dwFirstIndex = (uint)elementIndex;
                command.dwLastIndex = (uint)elementIndex;

                _lalObject.LALRemoveElementInPlaylist(ref command);
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALRemoveElementInPlaylist succeeded. Playlist:" + playlistId + "  ElementIndex:" + elementIndex);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception while building or sending is logged as an error and reported as
                // false.
                LogWriter.Write(TraceEventType.Error, "LinXManager::LALRemoveElementInPlaylist Playlist:{0}, ElementIndex:{1}, Exception:{2}", playlistId, elementIndex, ex);
                return false;
            }
        }

        public void LalEditPlaylistElement(uint plServerId, string playListUmid, uint clipServerId, string clipUmid, int clipIndex, TimeCode tcIn, TimeCode tcOut, byte stillMode, float superlsmChannel, ushort videoFxDur, LAL_VIDEOEFFECTTYPE videoFxType)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistElement Playlist:{0}", playListUmid);
            // A negative index or an empty playlist id stops the edit before any server lookup.
            if (clipIndex < 0)
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistElement ClipIndex < 0");
                return;
            }

            if (playListUmid.IsNullOrEmpty())
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistElement PlayListUmid is null or empty.");
                return;
            }

            // A NONE timecode type means the clip is unknown to the server, and the edit is
            // skipped. The success line below is still logged in that case.
            var tcType = ServerManager.GetTimeCodeType(clipServerId, clipUmid);
            if (LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_NONE != tcType)
            {
                // no need to edit playlist if clip had been deleted alreay.
                LalEditPlaylistElement(plServerId, playListUmid, clipServerId, clipUmid, clipIndex, tcType, tcIn, tcOut, stillMode, superlsmChannel, videoFxDur, videoFxType);
            }
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistElement succeeded.");
        }

        /// <summary>
        /// Does the actual element edit once the timecode type is known; it can be called directly
        /// when the caller already has that type.
        /// </summary>
        public void LalEditPlaylistElement(uint plServerId, string playListUmid, uint clipServerId, string clipUmid, int clipIndex, 
            LAL_TIMECODE_TYPE tcType, TimeCode tcIn, TimeCode tcOut, byte stillMode, float superlsmChannel, ushort videoFxDur, LAL_VIDEOEFFECTTYPE videoFxType)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistElement Playlist:{0}", playListUmid);
            var command = default(LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITELEMENT);
            StructHelper.AllocMemory(ref command);

            var mcrLog = ServerManager.GetClip(clipServerId, clipUmid);
            // Without clip metadata on the clip's server, the edit is dropped after a log line.
            if (mcrLog == null)
            {
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistElement : ClipMetadata is null");
                return;
            }

            // The net number and LSM id come from the server's clip metadata, not from the caller.
            command.clipNetNumber = mcrLog._netNumberField;
            command.dwServerID = plServerId;
            StringHelper.CopyFrom(command.clipLsmID, mcrLog._lsmidField);
            StringHelper.CopyFrom(command.clipID, clipUmid);
            StringHelper.CopyFrom(command.playlistID, playListUmid);
            // The in point is converted using the timecode type found for the clip.
            command.tcIn = StringHelper.ToLAL_TIMECODE(tcIn, tcType);
            // The out point is sent as an offset: the number of fields from tcIn to tcOut. For
            // example, an out point 100 fields after the in point gives outOffset 100.
            command.outOffset = (uint) tcOut.SubtractTimeCode(tcIn).TotalFields;
            // The index is narrowed to ushort; the public overload above rejects negative values
            // first.
            command.wPosition = (ushort)clipIndex;
            // Speed is 300 divided by the channel value: 1.0 gives 300, 2.0 gives 150, and 3.0
            // gives 100.
            command.wSpeed = (ushort)(300.0d / (superlsmChannel * 1.0d));
            command.videoFxType = videoFxType;
            command.videoFxDur = videoFxDur;
            // The audio effect is always sent as none.
            command.audioFxType = LAL_AUDIOEFFECTTYPE.LAL_AUDIOEFFECTTYPE_NONE;
            command.stillMode = LAL_STILLMODE.LAL_STILLMODE_NONE;

            _lalObject.LALEditPlaylistElement(ref command);
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylist succeeded. " +
                                                        "Server:{0}, Playlist:{1}, Pos:{2}, ClipUmid:{3}, " +
                                                        "Lsmid:{4}, NewIn:{5}, Newout:{6}, Length:{7}, StillMode:{8}, " +
                                                        "Speed:{10}, NetNumber:{11}, VideoFxDur:{9}, VideoFxType:{12}",
                plServerId, playListUmid, clipIndex, clipUmid, mcrLog._lsmidField, StringHelper.ToTcString(command.tcIn), tcOut.ToString(),
                command.outOffset, command.stillMode, command.videoFxDur, command.wSpeed, command.clipNetNumber, command.videoFxType);
        }

        public void LalEditPlaylistHeader(StoryBoard sb, string newName)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistHeader Playlist Name:{0}", sb.PlstName);
            var command = default(LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITHEADER);
            StructHelper.AllocMemory(ref command);
            command.dwServerID = sb.Serverid;
            // The current archive status is sent with every header edit, so a rename also resends
            // the status.
            command.dwXfileStatus = sb.ArchiveStatus;
            StringHelper.CopyFrom(command.playlistID, sb.Umid);
            StringHelper.CopyFrom(command.newName, newName);

            _lalObject.LALEditPlaylistHeader(ref command);
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALEditPlaylistHeader succeeded. Server:{0}, Playlist:{1}, NewName:{2}", 
                command.dwServerID, sb.Umid, newName);
        }

        public void SetArchiveStatus(StoryBoard sb, LAL_ARCHIVE_STATUS status = LAL_ARCHIVE_STATUS.ToArchive)
        {
            if (sb == null || status == sb.ArchiveStatus) { return; }

            sb.ArchiveStatus = status;
            // The status change reaches the server through a header edit with a null name. Unlike
            // the ClipInfo overload, there is no rollback when the edit does not go through.
            LalEditPlaylistHeader(sb, null);
        }

        public void LalPreloadClipLsmt(ClipInfo stClip, StoryBoard sb, byte channelParam)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALPreloadClipLSMT Playlist Name:{0}", sb.PlstName);
            // Load flags are cleared before the server and clip lookups, so an early return still
            // leaves them cleared.
            sb.ClearAllMcrLoad();
            var s = ServerManager.GetServer(stClip.SourceServerId);
            if (s == null) { return; }

            var m = ServerManager.GetClip(stClip.SourceServerId, stClip.ClipUmid);
            if (m == null) { return; }

            var command = default(LAL_COMMAND_CONTROL_PRELOAD_CLIP);
            StructHelper.AllocMemory(ref command);
            // When the clip has an LSM id, the preload uses LSM number 0 and the clip's channel as
            // camera.
            if (m._lsmidField != null)
            {
                command.clipLsmID.dwNumLsm = 0;
                command.clipLsmID.dwCamera = stClip.ChannelId;
            }
            // The preload goes to the attached server and to the remote attached in the session.
            command.dwServerID = ServerManager.GetAttachedServerId();
            command.dwRemoteNumber = SessionManager.Instance.GetAttachedRemote();
            command.channelParam = channelParam;
            var tcType = ServerManager.GetTimeCodeType(stClip.SourceServerId, stClip.ClipUmid);
            command.tcIn = StringHelper.ToLAL_TIMECODE(stClip.TcInTimeCode, tcType);
            // The UMID is sent as UTF-8 bytes, with ClipUmid.Length passed as the count.
            command.clipUMID = stClip.ClipUmid.ToBytesUtf8(stClip.ClipUmid.Length);
            // The machine number is the source server's net number.
            command.clipLsmID.dwNumMachine = s.GetNetNumber();

            _lalObject.LALPreloadClipLSMT(ref command);
            // After sending, only this clip is flagged as loaded.
            stClip.McrLoad = true;
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALPreloadClipLSMT succeeded. " +
                                                        "Server:{0}, RemoteNumber:{1}, Channel:{2}, " +
                                                        "Umid:{3}, Tc:{4}, MachineNum:{5}, LsmId:{6}, Camera:{7}",
                command.dwServerID, command.dwRemoteNumber, command.channelParam, 
                Lib.Base.EncodingHelper.DefaultEncoding.GetString(command.clipUMID), StringHelper.ToTcString(command.tcIn), 
                command.clipLsmID.dwNumMachine, command.clipLsmID.dwNumLsm, command.clipLsmID.dwCamera);
        }

        public void LalPreloadPlaylist(StoryBoard sb, ClipInfo stClip, int pos, LAL_TIMECODE tcIn)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALPreloadPlaylist Playlist Name: {0}", sb.PlstName);
            // The playlist is addressed by storyboard position and server; dwIndex selects the
            // element. channelParam is fixed at 0, and stClip is used only for logging.
            var command = new LAL_COMMAND_CONTROL_PRELOAD_PLAYLIST
            {
                dwIndex = (uint) pos,
                dwServerID = sb.Serverid,
                playlistLSMPos = (uint) sb.DesPos,
                dwRemoteNumber = SessionManager.Instance.GetAttachedRemote(),
                channelParam = 0,
                tcIn = tcIn
            };

            _lalObject.LALPreloadPlayListLSMT(ref command);
            LogWriter.Write(TraceEventType.Information,
                @"LinXManager::LALPreloadPlaylist succeeded. Server:{0}, RemoteNumber:{1}, PlaylistPos:{2}, ItemPos:{3}, Umid:{4}, TC:{5}",
                command.dwServerID, command.dwRemoteNumber, command.playlistLSMPos, command.dwIndex, stClip.ClipUmid, StringHelper.ToTcString(tcIn));
        }

        public string LalAddElementToPlaylist(StoryBoard storyBoard, ClipInfo stClip, int pos, bool setDefaultTr = true)
        {
            LogWriter.Write(TraceEventType.Information, "LinXManager::LALAddElementToPlaylist Clip Name:{0} at {1}", stClip.ClipName, pos);
            var command = default(LAL_COMMAND_MANAGEMENT_PLAYLIST_ADDELEMENT);
            StructHelper.AllocMemory(ref command);

            // The element is described by the clip's in point, tag, UMID and the storyboard's
            // Umid, and is always sent to the attached server.
            StringHelper.GetTimeCodeFromString(stClip.TcInTimeCode, ref command.tcIn);
            command.dwServerID = ServerManager.GetAttachedServerId();
            StringHelper.CopyFrom(command.sztag, stClip.ClipGuid);
            StringHelper.CopyFrom(command.clipID, stClip.ClipUmid);
            StringHelper.CopyFrom(command.playlistID, storyBoard.Umid);

            // GetTimeCodeType also returns the clip's LSM id. A null return stops here with null,
            // before anything is sent and without setting AddToPL.
            var lsmid = ServerManager.GetTimeCodeType(stClip.SourceServerId, stClip.ClipUmid, ref command.tcIn);
            if (lsmid != null)
            {
                StringHelper.CopyFrom(command.clipLsmID, lsmid);
            }
            else
            {
                LogWriter.Write(TraceEventType.Error, "LinXManager::LALAddElementToPlaylist Get LSMID failed!");
                return null;
            }

            ulong len;
            // A nonempty TcOut gives the in-to-out length, which is 0 if TcOutTimeCode is null.
            if (stClip.TcOut != string.Empty)
            {
                len = LalTcAndTcOperation(stClip.TcInTimeCode, stClip.TcOutTimeCode,
                    command.tcIn.TimecodeStandard_E, LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUB);
            }
            else
            {
                // An empty TcOut gives an open-ended element: five hours (18000 seconds) past the
                // command's in point, measured with the non-drop subtraction.
                var l24H = StructHelper.ToTimeCode(command.tcIn).AddSeconds(5 * 3600L);
                len = (uint)LalTcAndTcOperation(stClip.TcInTimeCode, l24H,
                    command.tcIn.TimecodeStandard_E, LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBNODROP);
            }

            command.dwOut = (uint)len;
            // The net number is looked up from the clip's source server, even though the command
            // goes to the attached server.
            command.clipNetNumber = ServerManager.GetNetNumber(stClip.SourceServerId);
            command.wPosition = (ushort)pos;
            // Speed uses the same formula as element edits: 300 divided by SuperlsmChannel, so 2.0
            // gives 150.
            command.wSpeed = (ushort)(300.0d / (stClip.SuperlsmChannel * 1.0d));

            if (setDefaultTr)
            {
                // The session's current transition type and duration are used and written back to
                // the clip. This lets a later call with setDefaultTr false reuse them.
                var currentTr = SessionManager.Instance.GetCurrentTransitionTypes();
                command.videoFxType = (LAL_VIDEOEFFECTTYPE)currentTr;
                command.videoFxDur = SessionManager.Instance.TransitionVideoFxDur();
                stClip.VideoFxType = command.videoFxType;
                stClip.VideoFxDur = command.videoFxDur;
            }
            else
            {
                command.videoFxType = stClip.VideoFxType;
                command.videoFxDur = stClip.VideoFxDur;
            }

            command.audioFxType = LAL_AUDIOEFFECTTYPE.LAL_AUDIOEFFECTTYPE_NONE;
            command.stillMode = 0;
            // A clip already flagged AddToPL returns its guid without sending, which stops
            // duplicate adds. LalCreateClip clears this flag for new clips.
            if (stClip.AddToPL)
            {
                return stClip.ClipGuid;
            }

            // The flag is set before sending, so a repeat call for the same clip is skipped even
            // if this send throws.
            stClip.AddToPL = true;
            _lalObject.LALAddElementToPlaylist(ref command);

            LogWriter.Write(TraceEventType.Information,
                @"LinXManager::LALAddElementToPlaylist succeeded. " +
                    @"Server:{0}, Playlist:{1}, Pos:{2}, Lsmid:{3}, Umid:{4}, " +
                    @"StillMode:{5}, Speed:{7}, VideoFxDur:{6}, VideoFxType:{8}, " +
                    @"TcIn:{9}, Length:{10}, NetNumber:{11}, StoryBoard.Count:{12}, Tag:{13}",
                command.dwServerID, storyBoard.Umid, command.wPosition, lsmid, stClip.ClipUmid,
                    command.stillMode, command.videoFxDur, command.wSpeed, command.videoFxType,
                    StringHelper.ToTcString(command.tcIn), command.dwOut, command.clipNetNumber, storyBoard.Count, stClip.ClipGuid);
            // Returns the clip guid both when sent and when skipped as a duplicate; null means the
            // LSM id lookup failed.
            return stClip.ClipGuid;
        }

        /// <summary>
        /// Both timecodes are forced to the given standard and to analog LTC type before the
        /// operation. The argument timecode is passed first and the in timecode second, and the
        /// result arrives in len.
        /// </summary>
        public ulong LalTcAndTcOperation(LAL_TIMECODE pTimecodeInX, LAL_TIMECODE pTimecodeArgX, LAL_TIMECODE_STANDARD tcStandard, LAL_TIMECODE_OPERATION operaType)
        {
            pTimecodeInX.TimecodeStandard_E = tcStandard;
            pTimecodeInX.TimecodeType_E = LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_ANAL_LTC;
            pTimecodeArgX.TimecodeStandard_E = tcStandard;
            pTimecodeArgX.TimecodeType_E = LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_ANAL_LTC;
            ulong len = 0;
            try
            {
                _lalObject.LALTCAndTCOperation(ref pTimecodeArgX, operaType, ref pTimecodeInX, out len);
            }
            catch (Exception ex)
            {
                // On an exception the error is logged and len stays 0.
                LogWriter.Write(TraceEventType.Error, "LinXManager::LalTcAndTcOperation", ex);
            }
            return len;
        }

        public ulong LalTcAndTcOperation(TimeCode tcIn, TimeCode? tcOut, LAL_TIMECODE_STANDARD tcStandard, LAL_TIMECODE_OPERATION operaType)
        {
            // A null out timecode returns 0 without calling LAL; the clip and playlist builders
            // then send 0 as the length.
            if (tcOut == null)
            {
                return 0;
            }
            var pTimecodeInX = new LAL_TIMECODE();
            var pTimecodeArgX = new LAL_TIMECODE();

            // Both TimeCode values are converted into LAL timecodes before the shared operation
            // runs.
            StringHelper.GetTimeCodeFromString(tcIn, ref pTimecodeInX);
            StringHelper.GetTimeCodeFromString(tcOut.Value, ref pTimecodeArgX);
            return LalTcAndTcOperation(pTimecodeInX, pTimecodeArgX, tcStandard, operaType);
        }

        public LAL_TIMECODE LaltcAndFieldOperation(LAL_TIMECODE pTimecodeInX, uint filed, LAL_TIMECODE_OPERATION tcOperation)
        {
            var pOutTimecode = new LAL_TIMECODE();
            try
            {
                // Applies the operation to the timecode with the given field count. If it throws,
                // the error is logged and a new, unset LAL_TIMECODE is returned.
                _lalObject.LALTCAndFieldOperation(ref pTimecodeInX, tcOperation, filed, out pOutTimecode);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Critical, "LinXManager::LALTCAndFieldOperation Exception:" + ex);
            }
            return pOutTimecode;
        }

        public string LalGetKeywordFilename(uint uServerId)
        {
            String result = String.Empty;

            try
            {
                LAL_PARAMETER_KEYWORD_FILENAME pInformationArray;
                _lalObject.LALGetKeywordFilename(uServerId, out pInformationArray);
                // The file name arrives as a signed-byte buffer and is converted to a string; an
                // exception leaves the empty result.
                result = StringHelper.GetStringFromSByte(pInformationArray.fileName);
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALGetKeywordFileName Filename:" + result);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Critical, "LinXManager::LalGetKeywordFilename Exception:" + ex);
            }
            return result;
        }

        public bool LalGetClipEditByNetwork(uint uServerId)
        {
            // Starts from a fresh struct so the check below has a value even when the call throws.
            LAL_CLIP_EDIT_BY_NETWORK pInformationArray = new LAL_CLIP_EDIT_BY_NETWORK();

            try
            {
                _lalObject.LALGetClipEditByNetwork(uServerId, out pInformationArray);
                LogWriter.Write(TraceEventType.Information, "LinXManager::LALGetClipEditByNetwork: " + pInformationArray.IsEditByNetwork);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Critical, "LinXManager::LALGetClipEditByNetwork Exception:" + ex);
            }
            // Only the value 1 counts as edit-by-network; any other value gives false.
            return pInformationArray.IsEditByNetwork == 1;
        }
    }
}
