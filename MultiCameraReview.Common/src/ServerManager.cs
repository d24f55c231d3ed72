/*
 * Keeps a process-wide registry of media servers found on the network and routes clip, playlist,
 * channel and timecode requests to the matching Server object. DiscoverServers asks the LinX layer
 * for every server, rereads an optional IP filter file, then passes each result to AddServer.
 * AddServer validates the server and either writes a detailed rejection report or inserts it into
 * ServerList and the sorted UiServerCollection. The attached server's id is cached in
 * _attachedserverid and resynchronised from SessionManager whenever GetAttachedServerId runs,
 * which may connect to that server and notify the UI. Most lookups search ServerList by id, IP or
 * clip umid and return null, zero or false when nothing matches.
 */
using Lib.Base;
using Lib.Common.Enum;
using Lib.Controls;
using Lib.FTPOperater;
using Lib.LinXApi;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel.Channels;
using MultiCameraReview.DataModel.Message.Channels;
using ObroRen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// All state is static, so every instance shares the same lists. The three instance methods
    /// ending in M simply forward to their static counterparts.
    /// </summary>
    public class ServerManager : IServerManager
    {
        /// <summary>
        /// Every accepted server, used by most lookups. DiscoverServers never clears it, so a
        /// server stays here across discoveries until RemoveServer drops it. A rediscovered id
        /// updates the existing object through CopyFrom.
        /// </summary>
        public static readonly SyncList<Server> ServerList = new SyncList<Server>();
        /// <summary>
        /// The list shown to the UI. It is cleared at the start of each discovery and refilled in
        /// CompareTo order by InsertServer. For the same id, its entry can be a different object
        /// from the one in ServerList, which is why RefreshServer refreshes both.
        /// </summary>
        public static readonly SyncList<Server> UiServerCollection = new SyncList<Server>();
        /// <summary>
        /// Guards the UI clear in DiscoverServers and some ServerList reads. InsertServer,
        /// RemoveServer, RefreshServer and GetServerInfo lock UiServerCollection.SyncRoot instead.
        /// </summary>
        private static readonly object SyncLock = new object();
        /// <summary>
        /// Machine-type codes declared with explicit values; Max is one past the highest listed
        /// code.
        /// </summary>
        private enum ETypeMachine : int
        {
            XT2_6U = 0x1,
            XFile = 0x2,
            XS_5U = 0x5,
            XTNano_4U = 0x7,
            XT3_6U = 0x9,
            XT3_4U = 0xa,
            XS_6U = 0xb,
            XSNano_4U = 0xc,
            XS_4U = 0xd,
            XS3_6U = 0xe,
            XS3_4U = 0xf,
            XT_4K = 0x10,
            XS_4K = 0x11,
            Max = 0x12,
        }

        /// <summary>
        /// Cached id of the server the session is attached to; zero means none. GetAttachedServerId
        /// keeps it in step with SessionManager. UpdateChannelDetailInfo, GetChannelDetails and
        /// GetChannelPlstArray compare against the cached value directly without resynchronising.
        /// </summary>
        private static uint _attachedserverid = 0;

        /// <summary>
        /// IP filter read from the config file. Null or empty means no filtering, so every valid
        /// server is accepted. ReadIncludedServers leaves it null when the file is absent, so
        /// IncludedServers can then yield null.
        /// </summary>
        private static List<System.Net.IPAddress> _includedServers = new List<System.Net.IPAddress>();
        public static IEnumerable<System.Net.IPAddress> IncludedServers { get { return _includedServers; } }

        /// <summary>
        /// Parallel to _includedServers: entry i turns true when the server at filter IP i is
        /// accepted during a discovery. This lets DiscoverServers report included IPs that never
        /// showed up.
        /// </summary>
        private static bool[] _foundServers;

        /// <summary>
        /// Resolved against IOHelper.BaseBaseDirectory; the file holds one dotted IPv4 address per
        /// line, with '#' comments.
        /// </summary>
        private const string includedServersIpsFile = "Config\\IncludedServersIPs.txt";
        /// <summary>
        /// Rebuilds the filter from the file and resets every found flag. Returns false only when
        /// at least one non-empty, non-comment line failed to parse. A missing file counts as
        /// success with no filter. A read exception is logged, and the lines parsed before it are
        /// kept.
        /// </summary>
        public static bool ReadIncludedServers()
        {
            // Both fields are cleared first so that a missing file disables filtering rather than
            // keeping the previous list.
            _includedServers = null;
            _foundServers = null;

            var path = Path.Combine(IOHelper.BaseBaseDirectory, includedServersIpsFile);

            if (!File.Exists(path))
            {
                return true;
            }
            var warnings = 0;
            var parsedServers = new List<System.Net.IPAddress>();
            try
            {
                var lineNumber = 0;
                foreach (var buffer in File.ReadLines(path))
                {
                    lineNumber++;
                    // Blank lines and lines whose very first character is '#' are skipped without
                    // a warning.
                    if (buffer.IsNullOrEmpty())
                        continue;
                    if (buffer[0] == '#')
                        continue;

                    // start and end delimit the address inside the line; leading whitespace is
                    // skipped first.
                    var start = 0;
                    var end = buffer.Length;
                    while (start < end && char.IsWhiteSpace(buffer[start]))
                    {
                        ++start;
                    }

                    var indexOfComment = buffer.LastIndexOf('#');
                    if (indexOfComment > 1)
                    {
                        // found # and it's not at index 0, so overwrite end of the range
                        end = indexOfComment;
                    }

                    // Trims whitespace before the comment or line end, stopping at start, so an
                    // all-space range gives an empty string.
                    while (end > start && char.IsWhiteSpace(buffer[end - 1]))
                    {
                        --end;
                    }

                    System.Net.IPAddress ip;
                    var strIp = buffer.Substring(start, end - start);
                    // Requiring exactly three dots limits input to dotted IPv4 text, because
                    // IPAddress.TryParse alone also accepts shorter forms such as '10.1' and IPv6
                    // addresses. Any other line, including one left empty after trimming, is
                    // written to both logs and counted as a warning.
                    if (strIp.Count(c => c == '.') == 3 && System.Net.IPAddress.TryParse(strIp, out ip))
                        parsedServers.Add(ip);
                    else
                    {
                        warnings++;
                        LogWriter.Write(TraceEventType.Error, "ServerManager::ReadIncludedServers: IncludedServersIps.txt - wrong format, please put one MTPC IP Address per line. Error at line " + lineNumber + $" '{buffer}'");
                        LogWriter.DiagnosticLogInfo("IncludedServersIps.txt - wrong format, please put one MTPC Address per line." + "Error at line " + lineNumber + $" '{buffer}'");
                    }
                }
            }
            catch (Exception e)
            {
                // The loop stops at the exception, but the addresses parsed so far are still
                // installed below. The return value reflects only format warnings.
                LogWriter.Write(TraceEventType.Error, "ServerManager::ReadIncludedServers exception: " + e.Message);
            }
            _includedServers = parsedServers;
            // A fresh all-false array sized to the parsed list, so indexes from
            // _includedServers.IndexOf line up with it.
            _foundServers = new bool[parsedServers.Count];

            // return false if file is malformed, so user interface can warn, if it wants to
            return warnings == 0;
        }

        /// <summary>
        /// Raised by UpdateChannelDetailInfo with a null sender when the attached server reports a
        /// channel change. It is a single settable delegate, so assigning it replaces any earlier
        /// handler.
        /// </summary>
        public static EventHandler<ChannelEventArgs> UpdateChannelEventHandler
        {
            get;
            set;
        }

        /// <summary>
        /// If the servers are already on the same index in the new list do nothing
        /// else replace an empty spot
        /// </summary>
        /// <param name="oldconnlist"></param>
        /// <param name="newconnlist"></param>
        private static void DisConnectServerList(List<int> oldconnlist, List<int> newconnlist)
        {
            // Disconnects each previously connected id that no longer appears in the new list,
            // except the attached server.
            foreach (var serverid in oldconnlist)
            {
                // List<int>.Find returns the matching element itself, not its position, or 0 when
                // nothing matches. So index is 0 exactly when serverid is absent from newconnlist
                // or is itself 0.
                var index = newconnlist.Find(p => p == serverid);
                // GetAttachedServerId is evaluated again for every id and may itself resync with
                // the session and connect the attached server.
                if (index == 0 && serverid != GetAttachedServerId())
                {
                    // Ids unknown to ServerList are skipped by the null-conditional call.
                    ServerList.Find(p => p.ServerId == (uint)serverid)?.DisConnect();
                }
            }
        }
        /// <summary>
        /// For all servers in the new list:
        ///		if he is connected do nothing
        ///		else connect do him
        /// </summary>
        /// <param name="newconnlist"></param>
        private static void ConnectServerList(List<int> newconnlist)
        {
            // Calls Connect for every id, whether or not it was in the old list; ids with no
            // matching Server are ignored.
            foreach (var serverid in newconnlist)
            {
                Connect((uint)serverid);
            }
        }
        /// <summary>
        /// For this game:
        ///		if it connected do nothing
        ///		else connect him
        /// </summary>
        /// <param name="serverid"></param>
        private static void Connect(uint serverid)
        {
            // Looks up the server by id and does nothing when it has not been discovered.
            ServerList.Find(p => p.ServerId == serverid)?.Connect(null);
        }
        public static void RefreshServers()
        {
            // Same as DiscoverServers.
            DiscoverServers();
        }

        /// <summary>
        /// Discover all servers
        /// </summary>
        public static void DiscoverServers()
        {
            lock (SyncLock)
            {
                // Only the UI list is emptied; objects in ServerList survive and are updated in
                // place when seen again.
                UiServerCollection.Clear();
            }
            LAL_SERVERINFO_LIST serverList = new LAL_SERVERINFO_LIST();
            // The struct's buffers are allocated before the native discovery call fills it through
            // the out parameter.
            StructHelper.AllocMemory(ref serverList);

            LogWriter.Write(TraceEventType.Information, "ServerManager::DiscoverServers LALDiscoverAllServer");
            LinXManager.Instance.LalDiscoverAllServer(out serverList);

            for (uint i = 0; i < serverList.dwDiscoveryNum; i++)
            {
                // Board type is fetched per server and written back into the array element. Later,
                // CheckServerConfig reads these flags for its CPU and network labels, and
                // AddServer passes them to the Server constructor.
                var type = LinXManager.Instance.LalGetBoardType(serverList.serverInfoArray[i]);
                serverList.serverInfoArray[i].boards = (LAL_BOARD)type;
                // A copy taken only for logging, after boards has been set.
                LAL_SERVERINFO info = serverList.serverInfoArray[i];
                LogWriter.Write(TraceEventType.Information, "ServerManager::DiscoverServers ServerID:{0}, ServerIP:{1}, SDTI:{2}, GBE:{3}, NetNumber:{4}, NbRemote:{5} Board Type:{6}", info.SerialNumber_U32, string.Join(".", info.pIpAddress_MTPC), info.bSDTIConnected, info.gbeIpAvailability, info.netNumber, info.dwRemoteNumber, info.boards);
            }
            LogWriter.Write(TraceEventType.Information, "ServerManager::DiscoverServers Apply new Servers");

            // The filter file is reread on every discovery, so edits take effect on the next
            // refresh and the found flags start over.
            ReadIncludedServers();

            // AddServer's result is ignored here; rejected servers are only logged.
            for (int i = 0; i < serverList.dwDiscoveryNum; i++)
            {
                AddServer(serverList.serverInfoArray[i]);
            }

            // Null when there is no filter file. Otherwise every filter entry whose flag is still
            // false is reported. This includes an IP that answered but failed CheckServerConfig,
            // because only accepted servers set the flag.
            if (_foundServers != null)
            {
                var missingCount = 0;
                for (var i = 0; i < _foundServers.Count(); i++)
                {
                    if (_foundServers[i]) continue;
                    missingCount++;
                    LogWriter.DiagnosticLogInfo($"Server {_includedServers[i]} not detected, wrong MTPC IP?");
                }
                if (missingCount != 0)
                    LogWriter.DiagnosticLogInfo($"{missingCount} server(s) missing");
            }
        }
        /// <summary>
        /// Does nothing for ids not in ServerList.
        /// </summary>
        public static void RefreshDataBase(uint serverId)
        {
            ServerList.Find(p => p.ServerId == serverId)?.RefreshDataBase();
        }
        /// <summary>
        /// Refresh positions table
        /// </summary>
        /// <param name="serverId"></param>
        public static void RefreshTcOut(uint serverId)
        {
            ServerList.Find(p => p.ServerId == serverId)?.RefreshTcOut();
        }
        /// <summary>
        /// Does nothing when the id is unchanged. Otherwise it stores the id, connects to that
        /// server if known, and sends ServerconnectMessage(true). GetAttachedServerId calls this,
        /// so merely reading the attached id can have these side effects.
        /// </summary>
        public static void SetAttachedserverid(uint serverid)
        {
            if (_attachedserverid == serverid) return;

            _attachedserverid = serverid;
            Connect(_attachedserverid);
            NotifyUiSeverStatesChanged(true);
        }
        /// <summary>
        /// Notify to UI and Server attach and detach
        /// </summary>
        /// <param name="isConnected"></param>
        private static void NotifyUiSeverStatesChanged(bool isConnected)
        {
            // The only shown caller is SetAttachedserverid, which always passes true.
            MessageSender.SendMessage(new ServerconnectMessage(isConnected));
        }
        public static bool IsAttachedServer()
        {
            // Zero means no attached server; the call may resync with the session first.
            return GetAttachedServerId() > 0;
        }
        public static uint GetAttachedServerId()
        {
            // The session is the source of truth. If its attached id differs from the cache, the
            // cache is updated through SetAttachedserverid, which also connects and notifies the
            // UI.
            var attachServer = SessionManager.Instance.GetAttachedServer();
            if (attachServer.ServerID != _attachedserverid)
            {
                SetAttachedserverid((uint)attachServer.ServerID);
            }
            return _attachedserverid;
        }
        public uint GetAttachedServerIDM()
        {
            // Instance forwarder to the static method.
            return GetAttachedServerId();
        }
        public static void Connect(List<int> oldconnlist, List<int> newconnlist)
        {
            // Disconnecting runs first, so servers dropped from the new list are released before
            // the new set is connected. The attached server is never disconnected here.
            DisConnectServerList(oldconnlist, newconnlist);
            ConnectServerList(newconnlist);
        }
        /// <summary>
        /// Connect config server, it`s user`s server and all of config servers
        /// </summary>
        public static void ConnectConfigServer()
        {
            LogWriter.Write(TraceEventType.Information, "ServerManager::ConnectConfigServer");
            // An empty old list means nothing is disconnected and every configured id is
            // connected.
            Connect(new List<int>(), PlayerConfigurationManager.Instance.GetConfiguratedServerIds());
        }
        /// <summary>
        /// Server valid or not
        /// 1. Select mode: Multicam or lsm or spotbox or replay only
        ///2. Select model: H3XP or H3X
        /// 3. Select type:  XT2 or XT3 or XS
        /// </summary>
        /// <param name="serverInfo"></param>
        /// <returns></returns>
        private static bool CheckServerConfig(LAL_SERVERINFO serverInfo)
        {
            // boards was filled by DiscoverServers from LalGetBoardType; cpu and net only feed the
            // log line.
            var dwBoards = serverInfo.boards;
            string cpu = ((dwBoards & LAL_BOARD.LAL_BOARD_H3XP) != 0) ? "H3XP" : "H3X";
            string net = ((dwBoards & LAL_BOARD.LAL_BOARD_TGE) != 0) ? "TGE" : "GBE";
            LogWriter.Write(TraceEventType.Information, "ServerManager::CheckServerConfig Server:{4}, Version:{0}, HaveLowRes:{1}, ConfigMode:{2}, ServerType:{3}, Cpu:{5}, Net:{6} ", serverInfo.MulticamVersion_U32, serverInfo.bHaveLowRes, serverInfo.configMode, serverInfo.serverType, serverInfo.SerialNumber_U32, cpu, net);
            // Acceptance needs all of the following: low-res available, one of three config modes,
            // a server type outside the listed XS family, and a Multicam version of at least
            // 0x140000, which AddServer's rejection report labels 14.00.00. For example, a non-XS
            // server in Spotbox mode with low res and version 0x150000 is accepted, while the same
            // server at 0x130000 is not.
            if (serverInfo.bHaveLowRes != 0 && (LAL_CFGMODE.LAL_CFG_MODE_MULTICAM_LSM == serverInfo.configMode
                                                || LAL_CFGMODE.LAL_CFG_MODE_LSM_REPLAY_ONLY == serverInfo.configMode
                                                || LAL_CFGMODE.LAL_CFG_MODE_SPOTBOX == serverInfo.configMode))
            {
                if (serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_NANO_4U
                    && serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_5U
                    && serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_6U
                    && serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_4U
                    && serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_36U
                    && serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_34U
                    && serverInfo.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_4K
                    && serverInfo.MulticamVersion_U32 >= 0x140000u)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Add a server
        /// </summary>
        /// <param name="newServer"></param>
        /// <returns></returns>
        public static bool AddServer(LAL_SERVERINFO newServer)
        {
            // A server must pass the config check and, when a non-empty filter list is loaded, the
            // IP filter as well.
            var isValidServer = CheckServerConfig(newServer);
            var isInFilteredServerList = true;
            var indexIncluded = -1;
            if (_includedServers != null && _includedServers.Any())
            {
                // pIpAddress_MTPC is turned into an IPAddress so that IndexOf compares by address
                // value.
                System.Net.IPAddress includedIp = new IPAddress(newServer.pIpAddress_MTPC);
                indexIncluded = _includedServers.IndexOf(includedIp);
                isInFilteredServerList = indexIncluded >= 0;
            }

            if (isValidServer && isInFilteredServerList)
            {
                // Marks this filter entry as found; indexIncluded stays -1 when no filter is
                // active.
                if (indexIncluded >= 0 && _foundServers != null)
                {
                    _foundServers[indexIncluded] = true;
                }
            }
            else
            {
                // Rejection report: one summary line goes to the main log, and a per-field
                // diagnostic block notes which fields caused the rejection.
                var serverId = newServer.SerialNumber_U32;
                var serverName = StringHelper.GetServerName(newServer);
                var serverMtpcIp = $"{string.Join(".", newServer.pIpAddress_MTPC)}";
                LogWriter.Write(TraceEventType.Information, "ServerManager::RejectedServer Server:{0} {1} {2} see SystemInfo.Log for details.", serverId, serverName, serverMtpcIp);

                LogWriter.DiagnosticLogInfo($"Server ID: {serverId}, Server name: {serverName} (Rejected server)");
                LogWriter.DiagnosticLogInfo($"\tGBE IP .................................. : {StringHelper.GetServerIp(newServer)}");
                var serverMtpcIpLine = $"\tMTPC IP ................................. : {serverMtpcIp}";
                // The filter note is added only for an IP filter miss; config failures are flagged
                // on the fields below.
                if (!isInFilteredServerList)
                {
                    serverMtpcIpLine += " (Warning: not in IncludedServersIPs.txt file)";
                }
                LogWriter.DiagnosticLogInfo(serverMtpcIpLine);
                // Same version threshold as CheckServerConfig, printed in hex so it reads like the
                // 14.00.00 in the message.
                if (newServer.MulticamVersion_U32 >= 0x140000u)
                {
                    LogWriter.DiagnosticLogInfo($"\tMulticam version ........................ : {string.Format("{0:X}", newServer.MulticamVersion_U32)}");
                }
                else
                {
                    LogWriter.DiagnosticLogInfo($"\tMulticam version ........................ : {string.Format("{0:X}", newServer.MulticamVersion_U32)} (Error: Multicam version < 14.00.00)");
                }
                if (newServer.bHaveLowRes != 0)
                {
                    LogWriter.DiagnosticLogInfo($"\tHave Low Res ............................ : {(newServer.bHaveLowRes != 0 ? "true" : "false")}");
                }
                else
                {
                    LogWriter.DiagnosticLogInfo($"\tHave Low Res ............................ : {(newServer.bHaveLowRes != 0 ? "true" : "false")} (Error: Do not have low res)");
                }
                if (LAL_CFGMODE.LAL_CFG_MODE_MULTICAM_LSM == newServer.configMode
                    || LAL_CFGMODE.LAL_CFG_MODE_LSM_REPLAY_ONLY == newServer.configMode
                    || LAL_CFGMODE.LAL_CFG_MODE_SPOTBOX == newServer.configMode)
                {
                    // Remove(0, 13) strips the 'LAL_CFG_MODE_' prefix from the enum name, leaving
                    // for example 'SPOTBOX'.
                    LogWriter.DiagnosticLogInfo($"\tConfig mode ............................. : {newServer.configMode.ToString().Remove(0, 13)}");
                }
                else
                {
                    LogWriter.DiagnosticLogInfo($"\tConfig mode ............................. : {newServer.configMode.ToString().Remove(0, 13)} (Error: accepted configs are: Multicam LSM, LSM replay and Spotbox)");
                }
                // The XS list here matches CheckServerConfig; Remove(0, 15) strips the
                // 'LAL_SERVERTYPE_' prefix.
                if (newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_NANO_4U
                     && newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_5U
                     && newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_6U
                     && newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_4U
                     && newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_36U
                     && newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_34U
                     && newServer.serverType != LAL_SERVERTYPE.LAL_SERVERTYPE_XS_4K)
                {
                    LogWriter.DiagnosticLogInfo($"\tServer type ............................. : {newServer.serverType.ToString().Remove(0, 15)}");
                }
                else
                {
                    LogWriter.DiagnosticLogInfo($"\tServer type ............................. : {newServer.serverType.ToString().Remove(0, 15)} (Error: XS server type rejected)");
                }
                // Resolution is always printed, with its first 15 characters removed the same way.
                LogWriter.DiagnosticLogInfo($"\tResolution .............................. : {newServer.resolution.ToString().Remove(0, 15)}");
                // Rejected servers never reach ServerList or UiServerCollection.
                return false;
            }

            // Insertion happens once per id per discovery, since the UI list was cleared at its
            // start. A duplicate report still returns true without touching either list.
            if (UiServerCollection.Find(p => (p.ServerId == newServer.SerialNumber_U32)) == null)
            {
                var serverName = StringHelper.GetServerName(newServer);
                var ip = StringHelper.GetServerIp(newServer);
                var serverMtpcIp = $"{string.Join(".", newServer.pIpAddress_MTPC)}";

                InsertServer(
                    new Server(newServer.SerialNumber_U32, (byte)newServer.resolution, serverName, ip, (uint)newServer.boards, newServer.MulticamVersion_U32, newServer.configMode, newServer.gbeIpAvailability)
                    {
                        MachineNetNumber = newServer.netNumber,
                        SdtiConnect = (byte)newServer.bSDTIConnected,
                        ServerMtpcIp = serverMtpcIp,
                        ServerType = newServer.serverType
                    });
                // Pushes the freshly built server name into the player configuration for this id.
                PlayerConfigurationManager.Instance.ChangeServerName((int)newServer.SerialNumber_U32, serverName);
            }
            return true;
        }
        /// <summary>
        /// Add new server infomation
        /// </summary>
        /// <param name="newServer"></param>
        private static void InsertServer(Server newServer)
        {
            // Computes a sorted insertion point and updates both lists under the UI collection's
            // lock. Then, outside the lock, it refreshes the server if it is part of the player
            // configuration.
            var position = 0;
            lock (UiServerCollection.SyncRoot)
            {
                // Counts the leading entries that the new server compares greater than or equal
                // to, so it goes after any equal ones. For example, with existing order [a, b, c]
                // where new >= a and new >= b but new < c, position is 2 and the server lands
                // between b and c. TakeWhile stops at the first larger entry, so the order stays
                // sorted only if the list already is.
                position += UiServerCollection.TakeWhile(serverInfo => (newServer.CompareTo(serverInfo) >= 0)).Count();
                // An already-known id keeps its existing ServerList object and copies the new data
                // into it, so references held elsewhere stay valid. The UI list, however, receives
                // newServer itself.
                Server serverInfo1 = ServerList.Find(i => (i.ServerId == newServer.ServerId));
                if (serverInfo1 == null)
                {
                    ServerList.Add(newServer);
                }
                else
                {
                    serverInfo1.CopyFrom(newServer);
                }
                UiServerCollection.Insert(position, newServer);
            }
            // Channel and database refresh happen only for servers in the player configuration,
            // after the lock is released.
            if (PlayerConfigurationManager.Instance.CheckInConfig((int)newServer.ServerId))
            {
                RefreshServer(newServer.ServerId);
                RefreshDataBase(newServer.ServerId);
            }
            LogWriter.Write(TraceEventType.Information, "ServerManager::InsertServer Server:{0}, Name:{1}, Ip:{2}, Pos:{3}", newServer.ServerId, newServer.ServerName, newServer.ServerIp, position);
        }
        /// <summary>
        /// True when the target is the attached server, or when both it and the attached server
        /// report SdtiConnect == 1. A null target or no attached server gives false silently. The
        /// other false result also posts a warning notification.
        /// </summary>
        public static bool CheckInSdti(Server serverInfo)
        {
            bool retVal = false;
            if (serverInfo == null)
                return retVal;

            Server attachedServer = GetCurrentAttachedServer();
            if (attachedServer == null)
                return retVal;

            if (attachedServer.ServerId == serverInfo.ServerId)
                //if attached server, it is in
                return true;

            LogWriter.Write(TraceEventType.Information,
                    "ServerManager::CheckInSdti AttachedServer:{0}, AttachedSdtiConnect:{1}, TargetServer:{2}, TargetSdtiConnect:{3}",
                    attachedServer.ServerId,
                    attachedServer.SdtiConnect,
                    serverInfo.ServerId,
                    serverInfo.SdtiConnect
                );

            if (attachedServer.SdtiConnect == 1 && serverInfo.SdtiConnect == 1)
            {
                LogWriter.Write(TraceEventType.Information, "ServerManager::CheckInSdti true.");
                retVal = true;
            }
            else
            {
                string msg = string.Format("Warning : {0} is not on the SDTI network.", serverInfo.BuildServerName());
                msg.SendToNotify(MessageTypes.Warning, NotifyFlags.Log);
                LogWriter.Write(TraceEventType.Information, "ServerManager::CheckInSdti false");
            }
            return retVal;
        }
        /// <summary>
        /// Remove a server
        /// </summary>
        /// <param name="stServer"></param>
        public static void RemoveServer(LAL_SERVERINFO stServer)
        {
            LogWriter.Write(TraceEventType.Information, "ServerManager::RemoveServer");

            Server serverInfo;
            lock (SyncLock)
            {
                // Looked up by serial number; servers not in ServerList are ignored.
                serverInfo = ServerList.Find(p => (p.ServerId == stServer.SerialNumber_U32));
            }

            if (serverInfo != null)
            {
                string serverName = serverInfo.BuildServerName();
                var uint32Id = serverInfo.ServerId;
                // Subscribers are told before the server leaves the lists.
                MessageSender.SendMessage(new ServerDisConnectedMessage(serverName, uint32Id));

                // Both removals happen under one lock, so no other holder of this lock sees the
                // server in one list but not the other.
                lock (UiServerCollection.SyncRoot)
                {
                    LogWriter.Write(TraceEventType.Information, $"ServerManager::RemoveServer before remove: ServerList:{ServerList.Count}, UiServerCollection:{UiServerCollection.Count()}");
                    
                    ServerList.Remove(serverInfo);
                    UiServerCollection.Remove(serverInfo);
                    LogWriter.Write(TraceEventType.Information, $"ServerManager::RemoveServer after  remove: ServerList:{ServerList.Count}, UiServerCollection:{UiServerCollection.Count()}");
                }
                // Disconnect happens after the lock is released.
                serverInfo.DisConnect();
            }
        }

        public static void AddClip(uint serverid, ClipMetaData stClip, LAL_CLIP_METADATA pClipMetadata)
        {
            // Unknown server ids are ignored, so the clip is neither logged nor stored.
            Server serverInfo = ServerList.Find(p => (p.ServerId == serverid));
            if (serverInfo != null)
            {
                // Metadata is logged before the clip is handed to the server.
                PrintClipMetadata(serverInfo.ServerId, pClipMetadata);
                serverInfo.AddClip(stClip);
            }
        }

        private static void PrintClipMetadata(uint serverId, LAL_CLIP_METADATA pClipMetadata)
        {
            // Each byte field is decoded with the default encoding up to the length given by
            // StringHelper.GetOverIndex.
            LogWriter.Write(TraceEventType.Information, "Server::PrintClipMetadata Server:{0}, Lsmid:{1}, Name:{2}, Umid:{3}, UmidSource:{4}, MaterialID:{5}, NetNumber:{6}",
                serverId,
                EncodingHelper.DefaultEncoding.GetString(pClipMetadata.LSMID, 0, StringHelper.GetOverIndex(pClipMetadata.LSMID)),
                EncodingHelper.DefaultEncoding.GetString(pClipMetadata.name, 0, StringHelper.GetOverIndex(pClipMetadata.name)),
                EncodingHelper.DefaultEncoding.GetString(pClipMetadata.umid, 0, StringHelper.GetOverIndex(pClipMetadata.umid)),
                EncodingHelper.DefaultEncoding.GetString(pClipMetadata.umidSource, 0, StringHelper.GetOverIndex(pClipMetadata.umidSource)),
                EncodingHelper.DefaultEncoding.GetString(pClipMetadata.materialID, 0, StringHelper.GetOverIndex(pClipMetadata.materialID)),
                pClipMetadata.netNumber
                );
        }

        public static void RemoveAllClipAndPlst(uint serverId)
        {
            Server serverInfo = ServerList.Find(p => (p.ServerId == serverId));
            if (serverInfo != null)
            {
                serverInfo.ClearClipList();
                serverInfo.ClearPlayList();
            }
        }

        public static void RemoveClip(uint serverid, ClipMetaData stClip)
        {
            Server serverInfo = ServerList.Find(p => (p.ServerId == serverid));
            if (serverInfo != null)
            {
                // This overload passes false as the third argument, while the position-and-channel
                // overload below passes true.
                serverInfo.RemoveClip(stClip._posField, stClip._chField, false);
            }
        }
        public static void RemoveClip(uint serverid, uint pos, byte ch)
        {
            Server serverInfo = ServerList.Find(p => (p.ServerId == serverid));
            if (serverInfo != null)
            {
                serverInfo.RemoveClip(pos, ch, true);
            }
        }
        public static void UpdateClip(uint serverid, ClipMetaData stClip)
        {
            Server serverInfo = ServerList.Find(p => (p.ServerId == serverid));
            if (serverInfo != null)
            {
                serverInfo.UpdateClip(stClip);
            }
        }
        /// <summary>
        /// Add a playlist
        /// </summary>
        /// <param name="serverid"></param>
        /// <param name="stPlayList"></param>
        public static void AddPlayList(uint serverid, PlayListInfo stPlayList)
        {
            // Unknown server ids are ignored.
            Server server = GetServer(serverid);
            if (server != null)
            {
                server.AddPlayList(stPlayList);
            }
        }
        /// <summary>
        /// Add a playlist
        /// </summary>
        /// <param name="serverid"></param>
        /// <param name="pPlMetadata"></param>
        public static void AddPlayList(uint serverid, LAL_DATABASE_PLAYLISTINFO pPlMetadata)
        {
            // Only the position and the XFile archive status from the header are kept in the
            // PlayListInfo.
            Byte pos = pPlMetadata.playlistHeader.lsmPos;
            LAL_ARCHIVE_STATUS xFileStatus = (LAL_ARCHIVE_STATUS)pPlMetadata.playlistHeader.statusXfile;
            AddPlayList(serverid, new PlayListInfo(pos, xFileStatus));
        }
        /// <summary>
        /// Remove a playlist
        /// </summary>
        /// <param name="serverid"></param>
        /// <param name="pos"></param>
        public static void RemovePlayList(uint serverid, ushort pos)
        {
            Server server = GetServer(serverid);
            if (server != null)
            {
                server.RemovePlayList(pos);
            }
        }
        /// <summary>
        /// Remove all playlist
        /// </summary>
        /// <param name="serverid"></param>
        public static void RemovePlayLists(uint serverid)
        {
            Server server = GetServer(serverid);
            if (server != null)
            {
                server.ClearPlayList();
            }
        }
        /// <summary>
        /// Playlist exist or not
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="playlistPosition"></param>
        /// <returns></returns>
        public static bool IsPlayListExist(UInt32 serverId, int playlistPosition)
        {
            var server = GetServer(serverId);
            // False for unknown servers.
            return server != null && server.IsPlstExistOnServer(playlistPosition);
        }
        public static void SetServerPlstLoaded(UInt32 serverid)
        {
            Server server = GetServer(serverid);
            if (server != null)
            {
                server.SetPlstLoaded(true);
            }
        }

        public static void UpdateChannelDetailInfo(ChannelEvent_S stEvent)
        {
            // Events for servers other than the cached attached one are dropped; the cache is used
            // directly, without a session resync.
            uint serverId = stEvent.stChInfo.dwServerID;
            if (serverId != _attachedserverid)
            {
                return;
            }
            Server serverInfo = ServerList.Find(p => (p.ServerId == _attachedserverid));
            if (serverInfo == null) return;

            // The server applies the update and reports a take status. Statuses ordered at or
            // after TaEqTc_False in ChannelTakeStatus stop here, so only earlier ones reach the
            // handler.
            ChannelTakeStatus takeStatus = serverInfo.UpdateChannelDetailInfo(stEvent.stChInfo);
            if (ChannelTakeStatus.TaEqTc_False <= takeStatus) return;

            if (UpdateChannelEventHandler != null)
            {
                // A new event is built with serverId filled in from the channel info before it is
                // passed on.
                ChannelEvent_S stEventNew = new ChannelEvent_S();
                stEventNew.stChInfo = stEvent.stChInfo;
                stEventNew.emEvent = stEvent.emEvent;
                stEventNew.serverId = serverId;

                UpdateChannelEventHandler(null, new ChannelEventArgs(stEventNew, takeStatus));
            }
        }

        /// <summary>
        /// Config changed
        /// </summary>
        /// <param name="stChInfo"></param>
        public static void UserConfigChanged(LAL_CHANNEL_STATUS_INFO stChInfo)
        {
            var serverInfo = ServerList.Find(p => (p.ServerId == stChInfo.dwServerID));
            if (serverInfo != null)
            {
                serverInfo.UserConfigChanged(stChInfo);
            }
        }
        /// <summary>
        /// Input recorder and last field changed
        /// </summary>
        /// <param name="recorderInfo"></param>
        public static void RecorderInfoChanged(LAL_RECORDER_INFO recorderInfo)
        {
            // Status 0 maps to Inactive and any other value to Active.
            MessageSender.SendMessage(new RecorderStateChangedMessage(
                new RecorderState
                {
                    RecorderIndex = recorderInfo.recorderIndex,
                    ServerSerialNumber = (int)recorderInfo.serverSerialNumber_U32,
                    Status = recorderInfo.status == 0 ? RecorderStatus.Inactive : RecorderStatus.Active,
                    FieldIn = recorderInfo.fieldIn_U32,
                    LastField = recorderInfo.lastField_U32,
                    RemainingCapacityPercentage = recorderInfo.remainingCapacityPercentage_U8
                }));
        }
        /// <summary>
        /// Get channel detail information
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public static LAL_CHANNEL_DETAIL[] GetChannelDetails(uint serverId)
        {
            // Details are served only for the cached attached server. Any other id, or an attached
            // id missing from ServerList, gives null.
            if (_attachedserverid != serverId)
            {
                return null;
            }

            Server serverInfo = ServerList.Find(p => (p.ServerId == _attachedserverid));
            if (serverInfo == null)
            {
                return null;
            }
            return serverInfo.GetTmpChannelDetailArray();
        }

        public static LAL_CHANNEL_DETAIL[] GetChannelPlstArray(uint serverId)
        {
            // Same attached-only rule as GetChannelDetails.
            if (_attachedserverid != serverId)
            {
                return null;
            }

            Server serverInfo = ServerList.Find(p => (p.ServerId == _attachedserverid));
            if (serverInfo == null)
            {
                return null;
            }
            return serverInfo.GetChannelPlstArray();
        }
        /// <summary>
        /// Attached remote pgm pvw mode
        /// </summary>
        /// <returns></returns>
        public static bool IsAttachedRemoteInPgmPrevMode()
        {
            // False when no attached server is known.
            Server serverInfo = GetCurrentAttachedServer();
            return serverInfo != null && serverInfo.IsAttachedRemoteInPgmPrevMode();
        }

        public static int GetPgmPrvIndex()
        {
            // -1 when no attached server is known; otherwise the server's own result.
            int index = -1;
            Server serverInfo = GetCurrentAttachedServer();
            if (serverInfo != null)
            {
                index = serverInfo.GetPgmPrvIndex();
            }
            return index;
        }

        public static int GetFirstControlledPgmIndex()
        {
            // -1 when no attached server is known; otherwise the server's own result.
            int index = -1;
            Server serverInfo = GetCurrentAttachedServer();
            if (serverInfo != null)
            {
                index = serverInfo.GetFirstControlledPgmIndex();
            }
            return index;
        }

        public static bool IsCurrentRemoteActive()
        {
            Server serverInfo = GetCurrentAttachedServer();
            return serverInfo != null && serverInfo.IsAttachedRemoteActive();
        }

        public static void GetServerInfo(ref CameraConfig_S stCameraConfig)
        {
            // Walks the UI servers in display order under the UI lock. Each server appends its
            // channels to stCameraConfig and advances the shared index.
            lock (UiServerCollection.SyncRoot)
            {
                var index = 0;
                // The enable count restarts at zero; servers increment it through their
                // GetChannelInfo.
                stCameraConfig.m_dwEnableNum = 0;
                foreach (Server serverInfo in UiServerCollection)
                {
                    LogWriter.Write(TraceEventType.Information, "ServerManager::GetServerInfo Server:{0} Name:{1}", serverInfo.ServerId, serverInfo.ServerName);
                    serverInfo.GetChannelInfo(ref stCameraConfig, ref index);
                    // Once the shared index passes 41, the walk returns, so the remaining servers
                    // add nothing.
                    if (index > 41)
                    {
                        return;
                    }
                }
            }
        }

        public static void GetChannelInfo(ref CameraConfig_S cameras)
        {
            // Cache of per-server channel tables, so each server is queried from LinX at most once
            // per call when the query succeeds.
            List<LAL_ServerChannelInfo> gotServerList = new List<LAL_ServerChannelInfo>();
            // With no enabled cameras, the first pass is skipped, the cache stays empty, and the
            // second pass fills nothing.
            if (cameras.m_dwEnableNum != 0)
            {
                for (int i = 0; i < cameras.m_dwChannelNum; i++)
                {
                    int index = i;
                    if (cameras.m_Cameras[index].m_bChannelInfo)
                    {
                        // A cache hit fills the camera and moves on. On a miss, the table for that
                        // camera's server is fetched, cached and used. If the fetch fails, the
                        // camera is left as is and the next camera on that server tries again. For
                        // example, cameras on servers 5, 5, 7 cause two fetches: one for server 5
                        // and one for server 7.
                        if (GetChannelInfo(ref cameras.m_Cameras[index].stCameraInfo, gotServerList))
                        {
                            continue;
                        }
                        LAL_ServerChannelInfo new_server = new LAL_ServerChannelInfo((uint)cameras.m_Cameras[index].stCameraInfo.m_dwServerID);
                        uint buff_size = 0;
                        if (LinXManager.Instance.LalGetChannelInfo((uint)cameras.m_Cameras[index].stCameraInfo.m_dwServerID,
                             ref new_server.pChannelInfo,
                             ref buff_size))
                        {
                            gotServerList.Add(new_server);
                            GetChannelInfo(ref cameras.m_Cameras[index].stCameraInfo, gotServerList);
                            continue;
                        }
                    }
                }
            }
            // Second pass refills every camera flagged for channel info from the cache.
            for (int i = 0; i < cameras.m_dwChannelNum; i++)
            {
                int index = i;
                if (cameras.m_Cameras[index].m_bChannelInfo)
                {
                    GetChannelInfo(ref cameras.m_Cameras[index].stCameraInfo, gotServerList);
                }
            }
        }

        /// <summary>
        /// Get channel information
        /// </summary>
        /// <param name="stCameraConfig"></param>
        /// <param name="gotServerList"></param>
        /// <returns></returns>
        private static bool GetChannelInfo(ref CameraInfo_S stCameraConfig, List<LAL_ServerChannelInfo> gotServerList)
        {
            // Returns true after filling from the first cached table whose server matches and
            // whose detail list holds the camera's channel index. Returns false if the server is
            // not cached or the channel is not among the table's first dwRecorderNum entries.
            foreach (LAL_ServerChannelInfo server in gotServerList)
            {
                if (server.m_ServerID == stCameraConfig.m_dwServerID)
                {
                    Server dbServer = GetServer((uint)stCameraConfig.m_dwServerID);
                    for (uint j = 0; j < server.pChannelInfo.dwRecorderNum; j++)
                    {
                        // channelIndex is narrowed to a byte before being compared with the
                        // camera's channel id.
                        if (stCameraConfig.m_dwChannelID == (byte)server.pChannelInfo.channelDetail[j].channelIndex)
                        {
                            stCameraConfig.m_dwFieldID = (int)server.pChannelInfo.channelDetail[j].dwRecorderOutField;
                            StructHelper.GetMCRTCFromLALTC(ref stCameraConfig.m_stTimeCode, server.pChannelInfo.channelDetail[j].GetServerTimeCode());
                            stCameraConfig.m_dwTimecodeStandard = (int)server.pChannelInfo.channelDetail[j].GetServerTimeCodeStanderType();
                            stCameraConfig.m_dwTimecodeType = (int)server.pChannelInfo.channelDetail[j].GetServerTimeCodeType();
                            stCameraConfig.m_dwSeqNumber = (int)server.pChannelInfo.channelDetail[j].sequenceNumber;
                            stCameraConfig.m_dwSlsmSpeed = server.pChannelInfo.channelDetail[j].superlsmChannel;
                            // Names and UMIDs are decoded, and trailing zero characters are
                            // trimmed, before being copied into the fixed buffers.
                            string szTempCH = EncodingHelper.DefaultEncoding.GetString(server.pChannelInfo.channelDetail[j].channelName).TrimEndZero();
                            StringHelper.CopyFrom(stCameraConfig.m_szChannelName, szTempCH);
                            string szTempUMID = EncodingHelper.DefaultEncoding.GetString(server.pChannelInfo.channelDetail[j].channelUMID).TrimEndZero();
                            StringHelper.CopyFrom(stCameraConfig.m_szTrainID, szTempUMID);
                            // IP and display name come from the local Server when it is known;
                            // otherwise those buffers are left unchanged.
                            if (dbServer != null)
                            {
                                // Change the server name to the one from database which comes from the config panel
                                string serverName = dbServer.BuildServerName();
                                StringHelper.CopyFrom(stCameraConfig.m_szServerIP, dbServer.ServerIp);
                                StringHelper.CopyFrom(stCameraConfig.m_szServerName, serverName);
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get camera id from the database, which was given by the server
        /// </summary>
        /// <param name="serverid"></param>
        /// <param name="carmerid"></param>
        /// <returns></returns>
        public static string GetTrainId(uint serverid, byte carmerid)
        {
            // Null for unknown servers; otherwise the server resolves the camera id.
            Server server = ServerList.Find(p => (p.ServerId == serverid));
            if (server == null)
            {
                return null;
            }
            return server.GetTrainId(carmerid);
        }
        /// <summary>
        /// get clip name by umid's id
        /// </summary>
        /// <param name="strUmid"></param>
        /// <returns></returns>
        public static bool GetClipInfo(string strUmid, ref uint serverid, ref string strTrainId, ref string strName, ref byte bCh)
        {
            // Searches every server for the umid and delegates to the first one that holds it;
            // false when none does.
            var server = GetServer(strUmid);
            return server != null && server.GetClipInfo(strUmid, ref serverid, ref strTrainId, ref strName, ref bCh);
        }

        public static ClipMetaData GetServerInfo(string strUmid)
        {
            // Returns the clip metadata from the first server holding the umid, or null.
            var server = GetServer(strUmid);
            if (server == null)
                return null;

            return server.GetClip(strUmid);
        }
        /// <summary>
        /// get clip`s source server info
        /// </summary>
        /// <param name="umid"></param>
        /// <param name="stClip">clip name of file umid</param>
        /// <param name="sourceClip">clip name of source umid</param>
        public static Server GetSourceServer(string umid, out Server stServer, out ClipMetaData stClip, out ClipMetaData sourceClip)
        {
            // Makes two searches over ServerList. The first finds the server holding umid. The
            // second finds any server holding that clip's source umid, and that server is
            // returned. stServer and stClip describe the first hit and stay set even when the
            // source is not found and null is returned.
            stServer = null;
            stClip = null;
            sourceClip = null;
            foreach (Server serverInfo in ServerList)
            {
                stClip = serverInfo.FindClip(umid);
                if (stClip != null)
                {
                    stServer = serverInfo;
                    break;
                }
            }
            if (stClip != null)
            {
                foreach (Server serverInfo in ServerList)
                {
                    // The source search restarts from the first server, so the source may be on
                    // the same server as the clip.
                    sourceClip = serverInfo.FindClip(stClip._sourceUmidField);
                    if (sourceClip != null)
                    {
                        return serverInfo;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// through umid to get serverid and clip name 
        /// </summary>
        /// <param name="umid"></param>
        /// <param name="serverid"></param>
        /// <returns></returns>
        public static ClipMetaData GetClip(string umid, ref uint serverid)
        {
            // serverid is written only on a hit; otherwise it keeps the caller's value and null is
            // returned.
            foreach (Server serverInfo in ServerList)
            {
                var stClip = serverInfo.FindClip(umid);
                if (stClip == null) continue;

                serverid = serverInfo.ServerId;
                return stClip;
            }
            return null;
        }
        public static ClipMetaData GetClip(uint serverId, string umid)
        {
            Server server = ServerList.Find(p => (p.ServerId == serverId));
            if (server == null)
            {
                return null;
            }
            return server.GetClip(umid);
        }
        public static ClipMetaData GetClip(uint serverId, uint pos, byte ch)
        {
            Server server = ServerList.Find(p => (p.ServerId == serverId));
            if (server == null)
            {
                return null;
            }
            return server.GetClipInfo(pos, ch);
        }
        public static ClipMetaData GetClip(string serverIp, string umid)
        {
            Server server = ServerList.Find(p => (p.ServerIp == serverIp));
            if (server == null)
            {
                return null;
            }
            return server.GetClip(umid);
        }
        /// <summary>
        /// First server in ServerList order whose clip table holds the umid.
        /// </summary>
        public static Server GetServer(string umid)
        {
            foreach (Server server in ServerList)
            {
                if (server.FindClip(umid) != null)
                {
                    return server;
                }
            }
            return null;
        }
        public static Server GetServer(uint serverid)
        {
            return ServerList.FirstOrDefault(p => (p.ServerId == serverid));
        }
        public Server GetServerM(uint serverId)
        {
            return GetServer(serverId);
        }
        public static Server GetServerByIp(string serverIp)
        {
            return ServerList.Find(p => (p.ServerIp == serverIp));
        }
        public Server GetServerByIpM(string serverIp)
        {
            return GetServerByIp(serverIp);
        }
        public static Server GetCurrentAttachedServer()
        {
            // Goes through GetAttachedServerId, so it may resync, connect and notify before the
            // lookup.
            return GetServer(GetAttachedServerId());
        }

        public static uint GetNetNumber(UInt32 serverid)
        {
            // 0 when the server is unknown; the result is logged either way.
            uint netNumber = 0;
            Server server = ServerList.Find(p => (p.ServerId == serverid));
            if (server != null)
            {
                netNumber = server.GetNetNumber();
            }
            LogWriter.Write(TraceEventType.Information, "ServerManager::GetNetNumber Server:{0} NetNumber:{1}", serverid, netNumber);
            return netNumber;
        }

        /// <summary>
        /// get the clip info in current server
        /// </summary>
        /// <param name="stClip"></param>
        /// <param name="ch"></param>
        public static void GetChannelInfo(ref ClipInfo stClip, uint serverId, byte ch)
        {
            LogWriter.Write(TraceEventType.Information, "ServerManager::GetChannelInfo Server:{0} Channel:{1}", serverId, ch);

            // Letter channel ids are shifted to zero-based, so 'A' (65) becomes 0 and 'C' (67)
            // becomes 2. Values below 65 pass through unchanged.
            if (ch >= 65)//ASCI A = 65
            {
                ch -= 65;
            }
            Server server = ServerList.Find(p => (p.ServerId == serverId));
            if (server != null)
            {
                server.GetChannelInfo(ref stClip, ch);
            }
        }

        public static void GetChannelInfo(uint serverId, byte ch, ref CameraInfo_S stCameraInfo)
        {
            LogWriter.Write(TraceEventType.Information, "ServerManager::GetChannelInfo Server:{0} Channel:{1}", serverId, ch);
            Server server = ServerList.Find(p => (p.ServerId == serverId));
            if (server != null)
            {
                server.GetChannelInfo(ref stCameraInfo, ch);
            }
        }

        /// <summary>
        /// get the channel info in current server
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static ChannelInfo GetChannelInfo(uint serverId, byte ch)
        {
            LogWriter.Write(TraceEventType.Information, "ServerManager::GetChannelInfo Server:{0} Channel:{1}", serverId, ch);
            Server server = ServerList.Find(p => (p.ServerId == serverId));
            if (server != null)
            {
                // Null when the server is unknown.
                return server.GetChannel(ch);
            }
            return null;
        }

        public static ChannelInfo GetChannelInfo(string serverIp, string umid)
        {
            LogWriter.Write(TraceEventType.Information, "ServerManager::GetChannelInfo ServerIp:{0} Umid:{1}", serverIp, umid);
            Server server = ServerList.Find(p => (p.ServerIp == serverIp));
            ChannelInfo channelInfo = null;
            if (server != null)
            {
                channelInfo = server.GetChannel(umid);
            }

            // Logged when either the server or the umid's channel is not found.
            if (channelInfo == null)
            {
                LogWriter.Write(TraceEventType.Information, "ServerManager::GetChannelInfo not found ServerIp:{0} Umid:{1}", serverIp, umid);
            }

            return channelInfo;
        }

        /// <summary>
        /// this is to get the clip build position of specify index 
        /// </summary>
        public static uint GetUseableClipPos(UInt32 serverid, ref byte carmerid)
        {
            // Tries the requested camera first. If it yields 0, the loop walks the other channel
            // letters in order, wrapping from the last letter back to 'A', and reports through
            // carmerid which camera succeeded.
            Server server = ServerList.Find(p => (p.ServerId == serverid));
            if (server != null)
            {
                uint clipPos = (uint)server.GetUseableClipPos(carmerid);

                int i = 0;
                byte temp = carmerid;
                int channelcount = server.ChannelCount;
                // Letter code of the last channel: a channel count of 4 gives 68, 'D'.
                int resultDisk = channelcount + 64;
                // Trace with 4 channels and carmerid 'C' (67): it tries 'D', wraps to 'A', then
                // tries 'B', then reaches 'C' again and skips it, ending after four steps. The
                // retries pass 10 as a second argument, unlike the first try.
                while (clipPos == 0 && i < channelcount)
                {
                    i++;
                    ++temp;
                    if (temp > resultDisk)
                    {
                        temp = 0x41; //A
                    }
                    if (temp != carmerid)
                    {
                        clipPos = (uint)server.GetUseableClipPos(temp, 10);
                    }
                }
                // carmerid changes only on success. A return of 0 means no position was found, and
                // carmerid is left as given.
                if (clipPos != 0)
                {
                    carmerid = temp;
                }
                return clipPos;
            }
            return 0;
        }

        public static int GetUseablePlyPos()
        {
            // Uses the attached server, returning 0 when it is unknown.
            Server server = ServerList.Find(p => (p.ServerId == GetAttachedServerId()));
            if (server != null)
            {
                return server.GetUseablePlyPos();
            }
            return 0;
        }

        /// <summary>
        /// Get time code type.
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="clipUmid"></param>
        /// <returns></returns>
        public static LAL_TIMECODE_TYPE GetTimeCodeType(uint serverId, string clipUmid)
        {
            Server server = ServerList.Find(p => (p.ServerId == serverId));
            if (server != null)
            {
                return server.GetTimeCodeType(clipUmid);
            }
            // NONE for unknown servers.
            return LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_NONE;
        }
        /// <summary>
        /// Get time code typ e by umid
        /// </summary>
        /// <param name="serverid"></param>
        /// <param name="umid"></param>
        /// <returns></returns>
        public static string GetTimeCodeType(uint serverid, string umid, ref LAL_TIMECODE tcIn)
        {
            // The lookup and the server's answer both happen under SyncLock; null means the server
            // is unknown.
            lock (SyncLock)
            {
                Server server = ServerList.Find(p => (p.ServerId == serverid));
                if (server != null)
                {
                    return server.GetTimeCodeType(umid, ref tcIn);
                }
            }
            return null;
        }
        public static bool GetServerStandardType(ref ServerStandardInfo standardType)
        {
            lock (SyncLock)
            {
                // Only the first server in ServerList order that is in the player configuration is
                // asked. Its result is returned even if false, and later configured servers are
                // not tried.
                foreach (Server server in ServerList)
                {
                    if (PlayerConfigurationManager.Instance.InConfig((int)server.ServerId))
                    {
                        return server.GetStandardType(ref standardType);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Get the timecode from server.
        /// </summary>
        /// <param name="tc"></param>
        /// <returns></returns>
        public static bool GetTimeCode(ref LAL_TIMECODE tc)
        {
            // As in GetServerStandardType, the first configured server in list order supplies the
            // timecode.
            lock (SyncLock)
            {
                foreach (Server server in ServerList)
                {
                    if (PlayerConfigurationManager.Instance.InConfig((int)server.ServerId))
                    {
                        return server.GetTimeCode(ref tc);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Return the connected server standard.
        /// </summary>
        /// <returns></returns>
        public static FrameRate ServerFrameRate()
        {
            // The success flag is ignored, so with no configured server the frame rate is derived
            // from the freshly constructed standardType.
            ServerStandardInfo standardType = new ServerStandardInfo();
            GetServerStandardType(ref standardType);
            return standardType.TimeCodeStandard_E.ToFrameRate();
        }

        public static string GetAttachedServerName()
        {
            // The name comes from the session's attached-server settings, not from ServerList.
            return SessionManager.Instance.GetAttachedServer().BuildServerName();
        }
        /// <summary>
        /// get the server + name by the server id, return id if not find the server name
        /// </summary>
        /// <param name="sourceServerId"></param>
        /// <returns></returns>
        public static string GetServerName(UInt32 sourceServerId)
        {
            Server sourceServer = GetServer(sourceServerId);
            // Falls back to the decimal id, so 42 becomes "42" when the server is unknown.
            string result = sourceServerId.ToString();
            if (sourceServer != null)
            {
                result = sourceServer.BuildServerName();
            }
            return result;
        }
        /// <summary>
        /// refresh the Server
        /// </summary>
        /// <param name="serverId"></param>
        public static void RefreshServer(uint serverId)
        {
            LogWriter.Write(TraceEventType.Information, "ServerMananger::RefreshServer, Server" + serverId);
            // The ServerList object is refreshed first, and its returned channel info is then
            // passed to the UI list's object for the same id, which may be a separate instance
            // created by InsertServer. If the server is not in ServerList, the UI object is
            // refreshed with null.
            LAL_CHANNELINFO? channelInfo = null;

            Server serverInfo = GetServer(serverId);
            if (serverInfo != null)
            {
                var info = serverInfo.RefreshServer(channelInfo);
                channelInfo = info;
            }

            lock (UiServerCollection.SyncRoot)
            {
                serverInfo = UiServerCollection.Find(i => (i.ServerId == serverId));
            }
            if (serverInfo != null)
            {
                serverInfo.RefreshServer(channelInfo);
            }
        }

        public static List<string> GetKeyWordFromServer()
        {
            string strReturn = string.Empty;
            List<string> keywordsList = new List<string>();
            try
            {
                // Each check below logs and returns the empty list when a prerequisite is missing:
                // no attached server, no keyword file name, or no MTPC IP.
                ConfigFileRootServerConnSettingAttachedServer attachedServer = SessionManager.Instance.GetAttachedServer();

                if (attachedServer == null)
                {
                    LogWriter.Write(TraceEventType.Information, "ServerManager::GetKeyWordFromServer no attachedServer.");
                    return keywordsList;
                }

                string remoteKeyWordFilePath = LinXManager.Instance.LalGetKeywordFilename((uint)attachedServer.ServerID);

                if (string.IsNullOrEmpty(remoteKeyWordFilePath))
                {
                    LogWriter.Write(TraceEventType.Information, "ServerManager::GetKeyWordFromServer no keyword file.");
                    return keywordsList;
                }

                // The download goes to '<remote name>.KWD' in the temp folder. A stale copy is
                // deleted first, so a failed download cannot leave old keywords behind to be read.
                string localKeyWordFilePath = Path.Combine(Path.GetTempPath(), String.Format("{0}.KWD", remoteKeyWordFilePath));

                if (File.Exists(localKeyWordFilePath))
                {
                    File.Delete(localKeyWordFilePath);
                }
                string strIp = attachedServer.ServerMtpcIp;
                if (strIp.IsNullOrEmpty())
                {
                    LogWriter.Write(TraceEventType.Error, "ServerManager::GetKeyWordFromServer ServerMtpcIp is Null.");
                    return keywordsList;
                }
                LogWriter.Write(TraceEventType.Information, "ServerManager::GetKeyWordFromServer. ServerIp:" + strIp);
                // Servers below version 0x150000 use the Server14 path template and others the
                // Server15 one; the tags are replaced by the MTPC IP and the remote file name. If
                // the attached server is missing from ServerList, this dereference throws and the
                // catch logs the message.
                var sdtiPath = GetServer((uint)attachedServer.ServerID).MulticamVersionU32 < 0x150000u ? ConstHelper.Server14KwdFilePath : ConstHelper.Server15KwdFilePath;
                bool isSucceed = Operater.DownloadFile(sdtiPath.Replace(ConstHelper.ServerTag, strIp).Replace(ConstHelper.FileTag, remoteKeyWordFilePath), localKeyWordFilePath, out strReturn);
                if (isSucceed)
                {
                    // Non-empty lines become keywords in file order; duplicates are kept.
                    using (StreamReader srLine = new StreamReader(localKeyWordFilePath))
                    {
                        string currentLine;
                        while ((currentLine = srLine.ReadLine()) != null)
                        {
                            if (!string.IsNullOrEmpty(currentLine))
                            {
                                keywordsList.Add(currentLine);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including download or read errors, appear only in the final log
                // line. Keywords read before the failure are still returned.
                strReturn = ex.Message;
            }
            LogWriter.Write(TraceEventType.Information, $"ServerManager::GetKeyWordFromServer TotalKeyword:{keywordsList.Count}, Message:{strReturn}");
            return keywordsList;
        }

        public static bool ExistServerByMtpcIp(string attachedServerIpAddress)
        {
            // Exact string match on the MTPC IP.
            return ServerList.Any(p => (p.ServerMtpcIp == attachedServerIpAddress));
        }

        public static Server GetServerByMtpcip(string attachedServerIpAddress)
        {
            return ServerList.FirstOrDefault(p => (p.ServerMtpcIp == attachedServerIpAddress));
        }

        public static bool CanSetAttachServer(string attachedServerIpAddress)
        {
            // True only for Multicam LSM mode. The lookup result is used directly, so callers must
            // first check the IP with ExistServerByMtpcIp.
            return (GetServerByMtpcip(attachedServerIpAddress).ConfigMode == LAL_CFGMODE.LAL_CFG_MODE_MULTICAM_LSM);
        }

        /// <summary>
        /// Find if the user can edit clip name, for spotbox mode you cannot edit clip name.
        /// </summary>
        /// <param name="uServerId"></param>
        /// <returns></returns>
        public static bool CanEditClipNameForGivenServer(uint uServerId)
        {
            // The attached server always allows editing; for other servers the LinX layer decides.
            if (GetAttachedServerId() == uServerId)
                return true;
            return LinXManager.Instance.LalGetClipEditByNetwork(uServerId);
        }
    }
}
