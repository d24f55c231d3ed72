// Stand-in for the LAL COM server (the LinX access library that discovers the LinX replay servers
// and manages their clip and playlist databases). It is no server: it keeps in memory the servers
// it is given (AddServer, or Config\LALStandInServers.txt), and the clips and playlists that the
// program creates on them, and answers and raises the LAL callbacks from that state. Callback
// payloads lie in memory below 2 GB, because the callbacks hand addresses over as int.
namespace ObroRen
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    public class QUAVOVEX_LALComInterfaceClass : QUAVOVEX_LALComInterface
    {
        private const string ServersFile = "Config\\LALStandInServers.txt";

        private readonly object _syncLock = new object();
        private readonly List<StandInServer> _servers = new List<StandInServer>();
        // Process-wide: ServerManager finds a server by the UMID of its clip across every LAL object.
        private static int _lastUmid;
        private bool _working;

        public event _INBS_LALComInterfaceEvents_LAL_ServerEventCBEventHandler LAL_ServerEventCB;
        public event _INBS_LALComInterfaceEvents_LAL_ChanneEventCBEventHandler LAL_ChanneEventCB;
        public event _INBS_LALComInterfaceEvents_LAL_CommandEventCBEventHandler LAL_CommandEventCB;

        /// <summary>
        /// Reads the servers of Config\LALStandInServers.txt (beside the program) when it exists:
        /// one a line, "serial;name;mtpcIp;gbeIp;channel names separated by commas", '#' comments.
        /// </summary>
        public QUAVOVEX_LALComInterfaceClass()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ServersFile.Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(path))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split(';');
                if (line.StartsWith("#") || parts.Length < 5)
                {
                    continue;
                }
                AddServer(uint.Parse(parts[0]), parts[1], parts[2], parts[3], parts[4].Split(','));
            }
        }

        /// <summary>
        /// Adds a multicam LSM server (version 15, HD 1080i, PAL) with these recorder channels.
        /// </summary>
        public LAL_SERVERINFO AddServer(uint serial, string name, string mtpcIp, string gbeIp, params string[] channelNames)
        {
            var info = new LAL_SERVERINFO
            {
                pName_c = Bytes(name, 32),
                pIpAddress_MTPC = IpBytes(mtpcIp),
                pIpAddress_GBE1 = IpBytes(gbeIp),
                pIpAddress_GBE2 = new byte[4],
                MulticamVersion_U32 = 0x150000,
                SerialNumber_U32 = serial,
                dwRemoteNumber = 1,
                bHaveLowRes = 1,
                bSDTIConnected = 1,
                netNumber = serial % 30 + 1,
                boards = LAL_BOARD.LAL_BOARD_H3XP,
                videoStandard = LAL_VIDEOSTANDARD.LAL_VIDEOSTANDARD_PAL,
                serverType = LAL_SERVERTYPE.LAL_SERVERTYPE_XT3_6U,
                resolution = LAL_RESOLUTION.LAL_RESOLUTION_HD1080I,
                aspectRatio = LAL_ASPECTRATIO.LAL_ASPECTRATIO_16To9,
                configMode = LAL_CFGMODE.LAL_CFG_MODE_MULTICAM_LSM,
                audioMode = LAL_AUDIOMODE.LAL_AUDIOMODE_Stereo,
                gbeIpAvailability = LAL_GBEIP_AVAILABILITY.GBEIP1_AVAILABLE
            };
            bool working;
            lock (_syncLock)
            {
                _servers.RemoveAll(s => s.Info.SerialNumber_U32 == serial);
                _servers.Add(new StandInServer { Info = info, ChannelNames = channelNames.ToList() });
                working = _working;
            }
            // Once the work has started, a server that comes up is announced.
            if (working)
            {
                RaiseServerEvent(LAL_SERVER_EVENT.LAL_enSERVER_EVENT_NewServer, info);
            }
            return info;
        }

        /// <summary>
        /// The server goes off the network: it is announced as removed.
        /// </summary>
        public void RemoveServer(uint serial)
        {
            StandInServer server;
            lock (_syncLock)
            {
                server = Find(serial);
                _servers.Remove(server);
            }
            if (server != null)
            {
                RaiseServerEvent(LAL_SERVER_EVENT.LAL_enSERVER_EVENT_RemoveServer, server.Info);
            }
        }

        /// <summary>
        /// Replaces the server description (config mode, version, type...) of a known server.
        /// </summary>
        public void UpdateServer(LAL_SERVERINFO info)
        {
            lock (_syncLock)
            {
                var server = Find(info.SerialNumber_U32);
                if (server != null)
                {
                    server.Info = info;
                }
            }
        }

        /// <summary>
        /// Name of the server's keyword file (without .KWD), "" for none.
        /// </summary>
        public void SetKeywordFilename(uint serial, string fileName)
        {
            lock (_syncLock)
            {
                Find(serial).KeywordFilename = fileName;
            }
        }

        #region Work and discovery

        public void LALStartWork(LAL_enPluginType pluginType, string logPath, out uint result)
        {
            lock (_syncLock)
            {
                _working = true;
            }
            result = 0;
        }

        public void LALStopWork(LAL_enPluginType pluginType)
        {
            lock (_syncLock)
            {
                _working = false;
                _servers.ForEach(s => s.Connected = false);
            }
        }

        public void LALDiscoverAllServer(out LAL_SERVERINFO_LIST pServerInfo, bool bRefresh)
        {
            pServerInfo = new LAL_SERVERINFO_LIST { serverInfoArray = new LAL_SERVERINFO[255] };
            lock (_syncLock)
            {
                for (var i = 0; i < pServerInfo.serverInfoArray.Length; i++)
                {
                    pServerInfo.serverInfoArray[i] = i < _servers.Count ? _servers[i].Info : EmptyServerInfo();
                }
                pServerInfo.dwDiscoveryNum = (uint)Math.Min(_servers.Count, 255);
            }
        }

        public void LALGetBoardType(byte[] pIpAddress_MTPC, out uint result)
        {
            lock (_syncLock)
            {
                var server = _servers.FirstOrDefault(s => s.Info.pIpAddress_MTPC.SequenceEqual(pIpAddress_MTPC));
                result = server == null ? 0 : (uint)server.Info.boards;
            }
        }

        /// <summary>
        /// With playlist sync asked for, the server pushes its playlist database once connected.
        /// </summary>
        public void LALConnectToServer(ref LAL_INITIALIZE_PARAM pInitializeParam, out LAL_SERVERPARAM pParam, out uint result)
        {
            pParam = new LAL_SERVERPARAM();
            var serverId = pInitializeParam.serverInfo.SerialNumber_U32;
            LAL_PLAYLIST_METADATA[] playlists = null;
            lock (_syncLock)
            {
                var server = Find(serverId);
                result = server == null ? 1u : 0u;
                if (server != null)
                {
                    server.Connected = true;
                    pParam.netNumber = server.Info.netNumber;
                    pParam.bSDTIConnected = server.Info.bSDTIConnected;
                    if (pInitializeParam.bSyncPlaylist != 0 && pInitializeParam.bOpenDatabaseConnection != 0)
                    {
                        playlists = server.Playlists.Select(p => p.Header).ToArray();
                    }
                }
            }
            if (playlists != null)
            {
                RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_GETPLAYLISTDB, serverId, null, null, playlists);
            }
        }

        public void LALDisconnectToServer(uint dwServerID, out uint result)
        {
            lock (_syncLock)
            {
                var server = Find(dwServerID);
                result = server == null ? 1u : 0u;
                if (server != null)
                {
                    server.Connected = false;
                }
            }
        }

        public void LALGetChannelInfo(uint dwServerID, out LAL_CHANNELINFO pChannelInfo, out uint result)
        {
            pChannelInfo = new LAL_CHANNELINFO
            {
                channelDetail = new LAL_CHANNELDETAIL[12],
                remoteConfig = new LAL_REMOTE_CONFIG[12]
            };
            lock (_syncLock)
            {
                var server = Find(dwServerID);
                result = server == null ? 1u : 0u;
                for (var i = 0; i < 12; i++)
                {
                    var exists = server != null && i < server.ChannelNames.Count;
                    pChannelInfo.channelDetail[i] = new LAL_CHANNELDETAIL
                    {
                        channelIndex = (uint)i,
                        channelName = Bytes(exists ? server.ChannelNames[i] : string.Empty, 25),
                        channelUMID = Bytes(exists ? TrainUmid(server, i) : string.Empty, 8),
                        superlsmChannel = 1,
                        primaryTC = LAL_PRIMARYTC.LTC,
                        lastLTC = Now(),
                        lastUserTC = Now()
                    };
                }
                if (server == null)
                {
                    return;
                }
                pChannelInfo.dwRecorderNum = (uint)server.ChannelNames.Count;
                pChannelInfo.dwPlayerNum = 2;
                pChannelInfo.dwMachine_NetNumber = server.Info.netNumber;
                pChannelInfo.bSDTIConnected = (byte)server.Info.bSDTIConnected;
                // Remote 1 controls the first two outputs in PGM/PRV mode.
                pChannelInfo.remoteConfig[0] = new LAL_REMOTE_CONFIG { bRemoteProtocol = 1, dwRemoteNumber = 0, dwUserCtrlPlay = 3, remoteFXMode = LAL_REMOTE_FXMODE.LAL_PGM_PRV_MODE };
            }
        }

        public void LALGetKeywordFilename(uint dwServerID, out LAL_PARAMETER_KEYWORD_FILENAME pInformationArray)
        {
            string fileName;
            lock (_syncLock)
            {
                fileName = Find(dwServerID)?.KeywordFilename ?? string.Empty;
            }
            pInformationArray = new LAL_PARAMETER_KEYWORD_FILENAME
            {
                fileName = Array.ConvertAll(Bytes(fileName, 128), b => (sbyte)b)
            };
        }

        public void LALGetClipEditByNetwork(uint dwServerID, out LAL_CLIP_EDIT_BY_NETWORK pInformationArray)
        {
            pInformationArray = new LAL_CLIP_EDIT_BY_NETWORK { IsEditByNetwork = 1 };
        }

        #endregion

        #region Databases

        public void LALGetClipDatabase(ref LAL_COMMAND_DATABASE pCommand)
        {
            var serverId = pCommand.dwServerID;
            LAL_CLIP_METADATA[] clips;
            lock (_syncLock)
            {
                clips = Find(serverId)?.Clips.ToArray() ?? new LAL_CLIP_METADATA[0];
            }
            RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_GETCLIPDB, serverId, pCommand.sztag, clips, null);
        }

        public void LALGetPlaylistDatabase(ref LAL_COMMAND_DATABASE pCommand)
        {
            var serverId = pCommand.dwServerID;
            LAL_PLAYLIST_METADATA[] playlists;
            lock (_syncLock)
            {
                playlists = Find(serverId)?.Playlists.Select(p => p.Header).ToArray() ?? new LAL_PLAYLIST_METADATA[0];
            }
            RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_GETPLAYLISTDB, serverId, pCommand.sztag, null, playlists);
        }

        public void LALReSynSpecialPlaylist(ref LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST pCommand)
        {
            var umid = Text(pCommand.playlistID);
            LAL_PLAYLIST_METADATA[] playlists;
            lock (_syncLock)
            {
                playlists = Find(pCommand.dwServerID)?.Playlists.Where(p => Text(p.Header.playlistUMID) == umid).Select(p => p.Header).ToArray()
                            ?? new LAL_PLAYLIST_METADATA[0];
            }
            RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_GETPLAYLISTDB, pCommand.dwServerID, pCommand.sztag, null, playlists);
        }

        #endregion

        #region Clips

        /// <summary>
        /// A clip goes to the slot given (or the first free one of the camera); a taken slot fails
        /// the command.
        /// </summary>
        public void LALCreateClip(ref LAL_COMMAND_MANAGEMENT_CLIP_CREATE pCommand)
        {
            LAL_CLIP_METADATA clip;
            string lsmid;
            uint error = 0;
            lock (_syncLock)
            {
                var server = Find(pCommand.dwServerID);
                var camera = (char)pCommand.destinationLSMID.dwCamera;
                var pos = pCommand.destinationLSMID.dwNumLsm;
                if (server != null && (pCommand.bSpecifyDestination == 0 || pos == 0))
                {
                    pos = 1;
                    while (server.Clips.Any(c => Text(c.LSMID) == Lsmid(server, pos, camera)))
                    {
                        pos++;
                    }
                }
                lsmid = server == null ? string.Empty : Lsmid(server, pos, camera);
                if (server == null || server.Clips.Any(c => Text(c.LSMID) == lsmid))
                {
                    error = 1;
                    clip = new LAL_CLIP_METADATA();
                }
                else
                {
                    clip = NewClip(server, lsmid, pCommand);
                    server.Clips.Add(clip);
                }
            }
            RaiseCommandEvent(LAL_EVENT.LAL_EVENT_MANAGEMENT_CREATECLIP, pCommand.dwServerID, pCommand.sztag, error,
                new LAL_COMMANDINFO { clipID = clip.umid ?? new byte[8], clipLsmID = Bytes(lsmid, 13), playlistID = new byte[13] });
            if (error == 0)
            {
                RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_ADD, pCommand.dwServerID, pCommand.sztag, new[] { clip }, null);
            }
        }

        public void LALEditClip(ref LAL_COMMAND_MANAGEMENT_CLIP_EDIT pCommand)
        {
            var name = pCommand.name;
            var shortIn = pCommand.dwShortIn;
            var shortOut = pCommand.dwShortOut;
            var keywords = pCommand.keywordArray;
            var status = pCommand.dwXfileStatus;
            UpdateClip(pCommand.dwServerID, pCommand.sztag, pCommand.clipID, LAL_EVENT.LAL_EVENT_MANAGEMENT_EDITCLIP, (ref LAL_CLIP_METADATA c) =>
            {
                c.name = Bytes(Text(name), 25);
                c.shortInOffset = shortIn;
                c.shortOutOffset = shortOut;
                c.keywordArray = keywords;
                if (status != LAL_ARCHIVE_STATUS.Unchanged)
                {
                    c.statusXfile = (uint)status;
                }
            });
        }

        /// <summary>
        /// A growing clip ends at the out timecode given; its length becomes the fields from in to
        /// out.
        /// </summary>
        public void LALStopClipCreation(ref LAL_COMMAND_MANAGEMENT_CLIP_STOPCREATION pCommand)
        {
            var tcOut = pCommand.tcOutDestination;
            UpdateClip(pCommand.dwServerID, pCommand.sztag, pCommand.clipID, LAL_EVENT.LAL_EVENT_MANAGEMENT_STOPCLIPCREATION, (ref LAL_CLIP_METADATA c) =>
            {
                c.isGrowing = 0;
                if (tcOut.Year_U16 != 0 || tcOut.Hour_U8 != 0 || tcOut.Minute_U8 != 0 || tcOut.Second_U8 != 0 || tcOut.Frame_U8 != 0)
                {
                    c.outOffset = (uint)Math.Max(0L, TimeCodeMath.ToFields(tcOut, true) - TimeCodeMath.ToFields(c.tcIn, true));
                }
            });
        }

        public void LALDeleteClip(ref LAL_COMMAND_MANAGEMENT_CLIP_REMOVE pCommand)
        {
            var umid = Text(pCommand.clipID);
            LAL_CLIP_METADATA[] removed;
            lock (_syncLock)
            {
                var server = Find(pCommand.dwServerID);
                removed = server?.Clips.Where(c => Text(c.umid) == umid).ToArray() ?? new LAL_CLIP_METADATA[0];
                server?.Clips.RemoveAll(c => Text(c.umid) == umid);
            }
            RaiseCommandEvent(LAL_EVENT.LAL_EVENT_MANAGEMENT_REMOVECLIP, pCommand.dwServerID, pCommand.sztag, removed.Length == 0 ? 1u : 0u,
                new LAL_COMMANDINFO { clipID = pCommand.clipID, clipLsmID = removed.Length == 0 ? new byte[13] : removed[0].LSMID, playlistID = new byte[13] });
            if (removed.Length != 0)
            {
                RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_REMOVE, pCommand.dwServerID, pCommand.sztag, removed, null);
            }
        }

        private delegate void ClipChange(ref LAL_CLIP_METADATA clip);

        private void UpdateClip(uint serverId, byte[] sztag, byte[] clipId, LAL_EVENT commandEvent, ClipChange change)
        {
            var umid = Text(clipId);
            LAL_CLIP_METADATA? updated = null;
            lock (_syncLock)
            {
                var server = Find(serverId);
                var index = server?.Clips.FindIndex(c => Text(c.umid) == umid) ?? -1;
                if (index >= 0)
                {
                    var clip = server.Clips[index];
                    change(ref clip);
                    server.Clips[index] = clip;
                    updated = clip;
                }
            }
            RaiseCommandEvent(commandEvent, serverId, sztag, updated == null ? 1u : 0u,
                new LAL_COMMANDINFO { clipID = clipId, clipLsmID = updated?.LSMID ?? new byte[13], playlistID = new byte[13] });
            if (updated != null)
            {
                RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_UPDATE, serverId, sztag, new[] { updated.Value }, null);
            }
        }

        #endregion

        #region Playlists

        public void LALCreatePlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE pCommand)
        {
            StandInPlaylist playlist = null;
            var pos = pCommand.dwDestinationLSMID;
            lock (_syncLock)
            {
                var server = Find(pCommand.dwServerID);
                if (server != null && (pCommand.bSpecifyDestination == 0 || pos == 0))
                {
                    pos = 1;
                    while (server.Playlists.Any(p => p.Header.lsmPos == pos))
                    {
                        pos++;
                    }
                }
                if (server != null && pos > 0 && pos < 256 && server.Playlists.All(p => p.Header.lsmPos != pos))
                {
                    playlist = new StandInPlaylist
                    {
                        Header = new LAL_PLAYLIST_METADATA
                        {
                            LSMID = Bytes(pos.ToString("D6"), 13),
                            playlistUMID = Bytes(NewUmid(), 8),
                            name = Bytes(Text(pCommand.name), 25),
                            lsmPos = (byte)pos,
                            statusXfile = 0,
                            creationTime = Now(),
                            refTimeCode = Now(),
                            variableID = new LAL_VARID { varID = new byte[32] }
                        }
                    };
                    server.Playlists.Add(playlist);
                }
            }
            RaiseCommandEvent(LAL_EVENT.LAL_EVENT_MANAGEMENT_CREATEPLAYLIST, pCommand.dwServerID, pCommand.sztag, playlist == null ? 1u : 0u,
                new LAL_COMMANDINFO { playlistID = playlist?.Header.playlistUMID ?? new byte[13], playlistLSMPos = (ushort)pos, clipID = new byte[8], clipLsmID = new byte[13] });
            if (playlist != null)
            {
                RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_CREATE, pCommand.dwServerID, pCommand.sztag, null, new[] { playlist.Header });
            }
        }

        public void LALDeletePlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVE pCommand)
        {
            var playlist = RemovePlaylist(pCommand.dwServerID, Text(pCommand.playlistID), pCommand.playlistLSMPos);
            RaiseCommandEvent(LAL_EVENT.LAL_EVENT_MANAGEMENT_DELETEPLAYLIST, pCommand.dwServerID, pCommand.sztag, playlist == null ? 1u : 0u,
                new LAL_COMMANDINFO { playlistID = pCommand.playlistID, playlistLSMPos = (ushort)pCommand.playlistLSMPos, clipID = new byte[8], clipLsmID = new byte[13] });
            if (playlist != null)
            {
                RaiseDatabaseEvent(LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_DELETE, pCommand.dwServerID, pCommand.sztag, null, new[] { playlist.Header });
            }
        }

        public void LALAddElementToPlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_ADDELEMENT pCommand)
        {
            var element = new StandInElement
            {
                ClipUmid = Text(pCommand.clipID),
                TcIn = pCommand.tcIn,
                Duration = pCommand.dwOut
            };
            var position = pCommand.wPosition;
            ChangePlaylist(pCommand.dwServerID, pCommand.sztag, pCommand.playlistID, LAL_EVENT.LAL_EVENT_MANAGEMENT_PLAYLIST_ADDELEMENT,
                LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_ADD_ELEMENT, p => p.Elements.Insert(Math.Min(position, p.Elements.Count), element));
        }

        public void LALRemoveElementInPlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVEELEMENT pCommand)
        {
            var first = (int)pCommand.dwFirstIndex;
            var last = (int)pCommand.dwLastIndex;
            ChangePlaylist(pCommand.dwServerID, pCommand.sztag, pCommand.playlistID, LAL_EVENT.LAL_EVENT_MANAGEMENT_PLAYLIST_DELETEELEMENT,
                LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_REMOVE_ELEMENT, p =>
                {
                    if (first < p.Elements.Count)
                    {
                        p.Elements.RemoveRange(first, Math.Min(last, p.Elements.Count - 1) - first + 1);
                    }
                });
        }

        public void LALEditPlaylistElement(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITELEMENT pCommand)
        {
            var position = pCommand.wPosition;
            var element = new StandInElement { ClipUmid = Text(pCommand.clipID), TcIn = pCommand.tcIn, Duration = pCommand.outOffset };
            ChangePlaylist(pCommand.dwServerID, pCommand.sztag, pCommand.playlistID, LAL_EVENT.LAL_EVENT_MANAGEMENT_PLAYLIST_EDITELEMENT,
                LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_EDIT_ELEMENT, p =>
                {
                    if (position < p.Elements.Count)
                    {
                        p.Elements[position] = element;
                    }
                });
        }

        public void LALEditPlaylistHeader(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITHEADER pCommand)
        {
            var newName = pCommand.newName;
            var status = pCommand.dwXfileStatus;
            ChangePlaylist(pCommand.dwServerID, pCommand.sztag, pCommand.playlistID, LAL_EVENT.LAL_EVENT_MANAGEMENT_EDITPLAYLISTHEADER,
                LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_UPDATE_HEADER, p =>
                {
                    if (newName != null && Text(newName).Length != 0)
                    {
                        p.Header.name = Bytes(Text(newName), 25);
                    }
                    if (status != LAL_ARCHIVE_STATUS.Unchanged)
                    {
                        p.Header.statusXfile = (uint)status;
                    }
                });
        }

        private StandInPlaylist RemovePlaylist(uint serverId, string umid, uint pos)
        {
            lock (_syncLock)
            {
                var server = Find(serverId);
                var playlist = server?.Playlists.FirstOrDefault(p => Text(p.Header.playlistUMID) == umid || (umid.Length == 0 && p.Header.lsmPos == pos));
                if (playlist != null)
                {
                    server.Playlists.Remove(playlist);
                }
                return playlist;
            }
        }

        private void ChangePlaylist(uint serverId, byte[] sztag, byte[] playlistId, LAL_EVENT commandEvent, LAL_EVENT databaseEvent, Action<StandInPlaylist> change)
        {
            var umid = Text(playlistId);
            LAL_PLAYLIST_METADATA? header = null;
            lock (_syncLock)
            {
                var playlist = Find(serverId)?.Playlists.FirstOrDefault(p => Text(p.Header.playlistUMID) == umid);
                if (playlist != null)
                {
                    change(playlist);
                    playlist.Header.size = (ushort)playlist.Elements.Count;
                    header = playlist.Header;
                }
            }
            RaiseCommandEvent(commandEvent, serverId, sztag, header == null ? 1u : 0u,
                new LAL_COMMANDINFO { playlistID = playlistId, playlistLSMPos = header?.lsmPos ?? 0, clipID = new byte[8], clipLsmID = new byte[13] });
            if (header != null)
            {
                RaiseDatabaseEvent(databaseEvent, serverId, sztag, null, new[] { header.Value });
            }
        }

        #endregion

        #region Control

        /// <summary>
        /// No player output exists here: a preload is only acknowledged.
        /// </summary>
        public void LALPreloadClipLSMT(ref LAL_COMMAND_CONTROL_PRELOAD_CLIP pCommand)
        {
            RaiseCommandEvent(LAL_EVENT.LAL_EVENT_CONTROL_COMMAND, pCommand.dwServerID, pCommand.sztag, 0,
                new LAL_COMMANDINFO { playlistID = new byte[13], clipID = pCommand.clipUMID, clipLsmID = new byte[13] });
        }

        public void LALPreloadPlayListLSMT(ref LAL_COMMAND_CONTROL_PRELOAD_PLAYLIST pCommand)
        {
            RaiseCommandEvent(LAL_EVENT.LAL_EVENT_CONTROL_COMMAND, pCommand.dwServerID, pCommand.sztag, 0,
                new LAL_COMMANDINFO { playlistID = new byte[13], playlistLSMPos = (ushort)pCommand.playlistLSMPos, clipID = new byte[8], clipLsmID = new byte[13] });
        }

        #endregion

        #region Timecode operations

        /// <summary>
        /// SUB gives the fields from pTimecodeInX to pTimecodeArgX (NODROP counts dropped frames
        /// too); the comparisons give 1 or 0 for "in op arg".
        /// </summary>
        public void LALTCAndTCOperation(ref LAL_TIMECODE pTimecodeArgX, LAL_TIMECODE_OPERATION operation, ref LAL_TIMECODE pTimecodeInX, out ulong result)
        {
            var drop = operation != LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBNODROP;
            var fieldsIn = TimeCodeMath.ToFields(pTimecodeInX, drop);
            var fieldsArg = TimeCodeMath.ToFields(pTimecodeArgX, drop);
            switch (operation)
            {
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUB:
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBNODROP:
                    result = (ulong)(fieldsArg - fieldsIn);
                    break;
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_LOWER:
                    result = fieldsIn < fieldsArg ? 1ul : 0ul;
                    break;
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_EQUAL:
                    result = fieldsIn == fieldsArg ? 1ul : 0ul;
                    break;
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_GREATER:
                    result = fieldsIn > fieldsArg ? 1ul : 0ul;
                    break;
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_LOWEROREQUAL:
                    result = fieldsIn <= fieldsArg ? 1ul : 0ul;
                    break;
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_GREATEROREQUAL:
                    result = fieldsIn >= fieldsArg ? 1ul : 0ul;
                    break;
                default:
                    throw new ArgumentException("Not a timecode/timecode operation: " + operation);
            }
        }

        public void LALTCAndFieldOperation(ref LAL_TIMECODE pTimecodeInX, LAL_TIMECODE_OPERATION operation, uint field, out LAL_TIMECODE pOutTimecode)
        {
            var drop = operation == LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_ADDFIELD || operation == LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBFIELD;
            var fields = TimeCodeMath.ToFields(pTimecodeInX, drop);
            switch (operation)
            {
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_ADDFIELD:
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_ADDFIELDNODROP:
                    fields += field;
                    break;
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBFIELD:
                case LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_SUBFIELDNODROP:
                    fields -= field;
                    break;
                default:
                    throw new ArgumentException("Not a timecode/field operation: " + operation);
            }
            pOutTimecode = TimeCodeMath.FromFields(fields, pTimecodeInX.TimecodeStandard_E, pTimecodeInX.TimecodeType_E, drop);
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Raises a database event with the clips or playlists laid out back to back in memory
        /// below 2 GB.
        /// </summary>
        private void RaiseDatabaseEvent(LAL_EVENT dwEvent, uint serverId, byte[] sztag, LAL_CLIP_METADATA[] clips, LAL_PLAYLIST_METADATA[] playlists)
        {
            var handler = LAL_CommandEventCB;
            if (handler == null)
            {
                return;
            }
            using (var memory = LowMemory.Open())
            {
                var info = new LAL_DATABASE_EVENT_INFO
                {
                    sztag = Sized(sztag, 40),
                    dwServerID = serverId,
                    dwClipNum = (uint)(clips?.Length ?? 0),
                    dwPlaylistNum = (uint)(playlists?.Length ?? 0),
                    pClipInfo = memory.WriteArray(clips),
                    pPlaylistInfo = memory.WriteArray(playlists?.Select(p => new LAL_DATABASE_PLAYLISTINFO { playlistHeader = p }).ToArray())
                };
                handler(dwEvent, memory.Write(info), 0);
            }
        }

        private void RaiseServerEvent(LAL_SERVER_EVENT emEvent, LAL_SERVERINFO info)
        {
            var handler = LAL_ServerEventCB;
            if (handler == null)
            {
                return;
            }
            using (var memory = LowMemory.Open())
            {
                handler(emEvent, memory.Write(info));
            }
        }

        private void RaiseCommandEvent(LAL_EVENT dwEvent, uint serverId, byte[] sztag, uint errorCode, LAL_COMMANDINFO cmdInfo)
        {
            var handler = LAL_CommandEventCB;
            if (handler == null)
            {
                return;
            }
            cmdInfo.playlistID = Sized(cmdInfo.playlistID, 13);
            cmdInfo.clipID = Sized(cmdInfo.clipID, 8);
            cmdInfo.clipLsmID = Sized(cmdInfo.clipLsmID, 13);
            var info = new LAL_COMMAND_EVENT_INFO
            {
                sztag = Sized(sztag, 40),
                dwServerID = serverId,
                dwCommandErrorCode = errorCode,
                szErrorReason = Bytes(errorCode == 0 ? string.Empty : "Refused by the LAL stand-in", 260),
                sServerconfig = new LAL_SERVER_CONFIG { configDetail = Enumerable.Range(0, 20).Select(i => new LAL_SERVER_CONFIG_DETAIL { name = new byte[32] }).ToArray() },
                cmdInfo = cmdInfo,
                playlistTag = new LAL_PLAYLIST_TAG { playlistLSMID = new byte[13] }
            };
            using (var memory = LowMemory.Open())
            {
                handler(dwEvent, 0, memory.Write(info));
            }
        }

        #endregion

        #region Helpers

        private StandInServer Find(uint serial)
        {
            return _servers.FirstOrDefault(s => s.Info.SerialNumber_U32 == serial);
        }

        private LAL_CLIP_METADATA NewClip(StandInServer server, string lsmid, LAL_COMMAND_MANAGEMENT_CLIP_CREATE command)
        {
            var growing = command.dwOut == 0xFFFFFFFF;
            return new LAL_CLIP_METADATA
            {
                umid = Bytes(NewUmid(), 8),
                umidSource = Sized(command.clipSourceID, 8),
                materialID = new byte[8],
                LSMID = Bytes(lsmid, 13),
                name = Sized(command.name, 25),
                @in = command.dwIn,
                outOffset = growing ? 0 : command.dwOut,
                netNumber = server.Info.netNumber,
                isGrowing = (byte)(growing ? 1 : 0),
                camera = (byte)command.destinationLSMID.dwCamera,
                superlsmChannel = 1,
                keywordArray = new LAL_KEYWORD_ARRAY { KEYWORD0 = new byte[13], KEYWORD1 = new byte[13], KEYWORD2 = new byte[13], KEYWORD3 = new byte[13], KEYWORD4 = new byte[13] },
                creationTime = Now(),
                tcIn = command.tcIn,
                usertcIn = command.tcIn,
                variableID = new LAL_VARID { varID = new byte[32] },
                trainStatus = LAL_TRAIN_STATUS.Not_train,
                primaryTC = LAL_PRIMARYTC.LTC
            };
        }

        /// <summary>
        /// LSMID of a clip: net number (3 digits), position (3 digits), camera letter.
        /// </summary>
        private static string Lsmid(StandInServer server, uint pos, char camera)
        {
            return $"{server.Info.netNumber:D3}{pos:D3}{camera}";
        }

        private static string TrainUmid(StandInServer server, int channel)
        {
            return $"{server.Info.SerialNumber_U32 % 10000:D4}T{channel:D2}";
        }

        /// <summary>
        /// A UMID of 7 hex digits: the 8-byte UMID fields keep 7 characters and the terminating 0.
        /// </summary>
        private static string NewUmid()
        {
            return Interlocked.Increment(ref _lastUmid).ToString("X7");
        }

        private static LAL_TIMECODE Now()
        {
            var now = DateTime.Now;
            return new LAL_TIMECODE
            {
                TimecodeStandard_E = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL,
                TimecodeType_E = LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_ANAL_LTC,
                Year_U16 = (ushort)now.Year,
                Month_U8 = (byte)now.Month,
                Day_U8 = (byte)now.Day,
                Hour_U8 = (byte)now.Hour,
                Minute_U8 = (byte)now.Minute,
                Second_U8 = (byte)now.Second,
                Frame_U8 = (byte)(now.Millisecond / 40)
            };
        }

        private static LAL_SERVERINFO EmptyServerInfo()
        {
            return new LAL_SERVERINFO { pName_c = new byte[32], pIpAddress_MTPC = new byte[4], pIpAddress_GBE1 = new byte[4], pIpAddress_GBE2 = new byte[4] };
        }

        private static byte[] IpBytes(string ip)
        {
            return ip.Split('.').Select(byte.Parse).ToArray();
        }

        private static byte[] Bytes(string text, int size)
        {
            var bytes = new byte[size];
            var encoded = Encoding.Default.GetBytes(text ?? string.Empty);
            Array.Copy(encoded, bytes, Math.Min(encoded.Length, size - 1));
            return bytes;
        }

        private static byte[] Sized(byte[] source, int size)
        {
            var bytes = new byte[size];
            if (source != null)
            {
                Array.Copy(source, bytes, Math.Min(source.Length, size));
            }
            return bytes;
        }

        private static string Text(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }
            var end = Array.IndexOf(bytes, (byte)0);
            return Encoding.Default.GetString(bytes, 0, end < 0 ? bytes.Length : end).TrimEnd();
        }

        #endregion

        private class StandInServer
        {
            public LAL_SERVERINFO Info;
            public List<string> ChannelNames;
            public bool Connected;
            public string KeywordFilename = string.Empty;
            public readonly List<LAL_CLIP_METADATA> Clips = new List<LAL_CLIP_METADATA>();
            public readonly List<StandInPlaylist> Playlists = new List<StandInPlaylist>();
        }

        private class StandInPlaylist
        {
            public LAL_PLAYLIST_METADATA Header;
            public readonly List<StandInElement> Elements = new List<StandInElement>();
        }

        private class StandInElement
        {
            public string ClipUmid;
            public LAL_TIMECODE TcIn;
            public uint Duration;
        }
    }
}
