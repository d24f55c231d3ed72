/*
 * Keeps one process-wide registry of story boards (playlists) and tracks which board is current,
 * which boards are loaded on the program and preview channels, and which clip load is still
 * pending. Server callbacks find the affected board and update its clips or channel state.
 * RefreshStoryBoardInfo and DeleteFailedClip match clips by guid; UpdateStoryBoardInfo matches by
 * server, position and channel; ChannelEventHandler handles channel status. User actions such as
 * AddStoryBoard, RemoveStoryBoard, ClearAll and the preload methods add, delete or load boards.
 * Several lookups copy the list under SyncRoot and work on that copy, while inserts and deletions
 * are sent to the UI thread. LoadSession fills the list and connects servers, so it runs before
 * the rest.
 */
namespace MultiCameraReview.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Lib.Base;
    using MultiCameraReview.DataModel;
    using Core.Core;
    using Core.Helper;
    using MCRTimeline.Message;
    using System.Diagnostics;
    using ObroRen;

    /// <summary>
    /// Implements IStoryBoardDataBase, but every member except GetCurrentDealStoryBoardM is static,
    /// so all callers share the same list and channel slots.
    /// </summary>
    public class StoryBoardDataBase : IStoryBoardDataBase
    {
        /// <summary>
        /// 播放列表的完整副本
        /// </summary>
        public static readonly ObservableCollection<StoryBoard> StoryBoardList;

        /// <summary>
        /// 用于操作StorayBoardList的锁
        /// </summary>
        private static object SyncRoot;

        /// <summary>
        /// One board may fill several of these slots at once, so code that clears or refreshes them
        /// compares each slot with the current board to avoid acting twice on the same board.
        /// </summary>
        private static StoryBoard _previousStoryBoard;
        private static StoryBoard _prvStoryBoard;
        private static StoryBoard _pgmStoryBoard;
        private static StoryBoard _currentStoryBoard;

        #region Properties

        /// <summary>
        /// Written only by the CurrentStoryBoard setter, which stores here the board it replaces.
        /// </summary>
        public static StoryBoard PreviousStoryBoard
        {
            get { return _previousStoryBoard; }
            private set { _previousStoryBoard = value; }
        }

        public static StoryBoard PrvStoryBoard
        {
            get { return _prvStoryBoard; }
            // Replacing the board clears the preview-loaded clip on the outgoing board. Assigning
            // the board already held returns early, so its loaded clip is kept.
            set
            {
                if (value == _prvStoryBoard)
                {
                    return;
                }
                if (_prvStoryBoard != null)
                {
                    _prvStoryBoard.SetLoadedClipOnPrv(null);
                }
                _prvStoryBoard = value;
            }
        }

        public static StoryBoard PgmStoryBoard
        {
            get { return _pgmStoryBoard; }
            // Works like PrvStoryBoard, but clears the program-loaded clip on the outgoing board.
            set
            {
                if (value == _pgmStoryBoard)
                {
                    return;
                }
                if (_pgmStoryBoard != null)
                {
                    _pgmStoryBoard.SetLoadedClipOnPgm(null);
                }
                _pgmStoryBoard = value;
            }
        }

        public static StoryBoard CurrentStoryBoard
        {
            get { return _currentStoryBoard; }
            // Example: current A, then set B gives Previous = A and Current = B; setting B again
            // leaves Previous at A. NoCurrentStoryBoard and DeleteStoryBoard write
            // _currentStoryBoard directly, which bypasses this setter and does not update
            // Previous.
            private set
            {
                if (value == _currentStoryBoard)
                {
                    return;
                }
                PreviousStoryBoard = _currentStoryBoard;
                _currentStoryBoard = value;
            }
        }

        // MCR_8802-991 need to check status of pgm and prv
        public static LAL_CHANNEL_STATUS CurrentPrvStatus { get; private set; }

        // 预监的ClipINfo信息
        public static LoadToChannel LoadToChannel { get; private set; }

        /// <summary>
        /// 删除失败的Clip事件句柄
        /// </summary>
        public static EventHandler<ClipInfoEventArgs> DeleteFailedClipEventHandler
        {
            get;
            set;
        }

        /// <summary>
        /// 删除StoryBoard事件句柄
        /// </summary>
        public static EventHandler<StoryBoardEventArgs> StoryBoardRemoveEventHandler
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Clears the board's loaded clips, then drops it from the previous, program and preview
        /// slots by writing the fields, so the setters' extra SetLoadedClip calls are skipped. The
        /// current slot is left alone; DeleteStoryBoard clears it itself.
        /// </summary>
        public static void UnloadStoryBoard(StoryBoard storyboard)
        {
            if (storyboard != null)
            {
                storyboard.ClearLoadedClip();
            }
            if (storyboard == _previousStoryBoard)
            {
                _previousStoryBoard = null;
            }
            if (storyboard == _pgmStoryBoard)
            {
                _pgmStoryBoard = null;
            }
            if (storyboard == _prvStoryBoard)
            {
                _prvStoryBoard = null;
            }
        }

        /// <summary>
        /// Clears loaded clips once per distinct board, because the != current checks skip a board
        /// already handled as current. After that, every slot is reset.
        /// </summary>
        public static void NoCurrentStoryBoard()
        {
            var current = _currentStoryBoard;
            if (current != null)
            {
                current.ClearLoadedClip();
            }
            if (_previousStoryBoard != null && _previousStoryBoard != current)
            {
                _previousStoryBoard.ClearLoadedClip();
            }
            if (_pgmStoryBoard != null && _pgmStoryBoard != current)
            {
                _pgmStoryBoard.ClearLoadedClip();
            }
            if (_prvStoryBoard != null && _prvStoryBoard != current)
            {
                _prvStoryBoard.ClearLoadedClip();
            }
            _currentStoryBoard = null;
            _previousStoryBoard = null;
            // These two go through the setters, so SetLoadedClipOnPgm(null) and
            // SetLoadedClipOnPrv(null) also run on the outgoing boards before the fields become
            // null.
            PgmStoryBoard = null;
            PrvStoryBoard = null;
        }

        #region CreateStoryBoardDataBase
        /// <summary>
        /// Preview status starts as CHL_STS_LIVE_CL until ChannelEventHandler receives an event for
        /// the preview channel.
        /// </summary>
        static StoryBoardDataBase()
        {
            SyncRoot = new object();
            StoryBoardList = new ObservableCollection<StoryBoard>();
            CurrentPrvStatus = LAL_CHANNEL_STATUS.CHL_STS_LIVE_CL;
        }

        /// <summary>
        /// The order matters: the session must fill StoryBoardList first, because ConnectServers
        /// and the marker refresh both read the boards it loads.
        /// </summary>
        public static void LoadSession()
        {
            StoryBoardSession.Instance.LoadStoryBoardSession(StoryBoardList);
            ConnectServers();
            RefreshAllEventMarker();
        }

        /// <summary>
        /// Gathers distinct source server ids from every clip of every board, holding each board's
        /// own SyncRoot while reading its clips. Example: clips on servers 2, 2 and 3 give [2, 3].
        /// These ids are passed as the preview server list.
        /// </summary>
        public static void ConnectServers()
        {
            List<int> pgmServerIds = new List<int>();
            List<int> prvServerIds = new List<int>(4);
            foreach (var sb in StoryBoardList)
            {
                lock (sb.SyncRoot)
                {
                    foreach (var clipInfo in sb.ClipList)
                    {
                        int sourceServerId = (int)clipInfo.SourceServerId;
                        if (!prvServerIds.Contains(sourceServerId))
                        {
                            prvServerIds.Add(sourceServerId);
                        }
                    }
                }
            }
            ServerManager.Connect(pgmServerIds, prvServerIds);
        }

        private static void RefreshAllEventMarker()
        {
            foreach(var storyboard in StoryBoardList)
            {
                storyboard.Provider.RefreshMarker();
            }
        }
        #endregion

        /// <summary>
        /// Applies a clip's creation result (UMID and timecodes from the metadata) to the board
        /// that created it. It works on a snapshot of the list taken under the lock and returns the
        /// first board that matched, or null.
        /// </summary>
        public static StoryBoard RefreshStoryBoardInfo(string guid, string strumid, LAL_CLIP_METADATA clipMeta)
        {
            List<StoryBoard> list = new List<StoryBoard>();
            lock (SyncRoot)
            {
                list = StoryBoardList.ToList();
            }

            foreach (var storyBoard in list)
            {
                // A NewsLine board is matched only on the head of its pending queue
                // (PeekNextClip), not on any clip it holds.
                if (storyBoard.Mode == ModeType.NewsLine)
                {
                    var normalClip = storyBoard.PeekNextClip();
                    if (normalClip != null && normalClip.ClipGuid == guid)
                    {
                        var tmp = storyBoard;

                        normalClip.ClipUmid = strumid;
                        normalClip.TempUmid = strumid;
                        normalClip.CreatedSuccess = true;
                        normalClip.GBInTimeCode = clipMeta.tcIn.ToTimeCode();
                        normalClip.SuperlsmChannel = clipMeta.superlsmChannel;

                        // The out timecode is the in timecode advanced by outOffset fields through
                        // the LinX timecode operation.
                        LAL_TIMECODE tc = LinXManager.Instance.LaltcAndFieldOperation(clipMeta.tcIn, clipMeta.outOffset, LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_ADDFIELD);
                        normalClip.GBOutTimeCode = tc.ToTimeCode();

                        if (SessionManager.Instance.GetAutomaticArchive())
                            LinXManager.Instance.SetArchiveStatus(normalClip, LAL_ARCHIVE_STATUS.ToArchive);

                        LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::RefreshStoryBoardInfo pos:" + normalClip.Pos + " ch:" + normalClip.ChannelId + " Success!");
                        // Only NewsLine boards stop their delay timer on success.
                        storyBoard.StopDelayTimer();
                        return tmp;
                    }
                }
                else if (storyBoard.Mode == ModeType.STP)
                {
                    // An STP board searches its whole clip list for the guid.
                    var stpClip = storyBoard.GetClipList().Find(cl => cl.ClipGuid == guid);
                    if (stpClip != null)
                    {
                        var tmp = storyBoard;

                        stpClip.ClipUmid = strumid;
                        stpClip.TempUmid = strumid;
                        stpClip.CreatedSuccess = true;
                        stpClip.GBInTimeCode = clipMeta.tcIn.ToTimeCode();
                        // STP fixes SuperlsmChannel at 1 and leaves GBOutTimeCode unchanged,
                        // unlike the NewsLine branch, which takes both from the metadata.
                        stpClip.SuperlsmChannel = 1;

                        if (SessionManager.Instance.GetAutomaticArchive())
                            LinXManager.Instance.SetArchiveStatus(stpClip, LAL_ARCHIVE_STATUS.ToArchive);

                        LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::RefreshStoryBoardInfo pos:" + stpClip.Pos + " ch:" + stpClip.ChannelId + " Success!");
                        return tmp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches clips by position, channel and source server rather than by guid. Every matching
        /// clip in every board is updated, not just the first. The archive status is cast from the
        /// metadata's statusXfile field.
        /// </summary>
        public static void UpdateStoryBoardInfo(uint serverid, uint iPos, byte bCh, LAL_CLIP_METADATA pMetadata, String clipGuid)
        {
            var archiveStatus = (LAL_ARCHIVE_STATUS)pMetadata.statusXfile;

            List<StoryBoard> list = new List<StoryBoard>();
            lock (SyncRoot)
            {
                list = StoryBoardList.ToList();
            }

            foreach (StoryBoard storyBoard in list)
            {
                if (storyBoard.Mode == ModeType.STP)
                {
                    var tmp = false;

                    foreach (var item in storyBoard.GetClipList())
                    {
                        if (item.Pos == iPos
                            && item.ChannelId == bCh
                            && serverid == item.SourceServerId)
                        {
                            // For STP boards, the archive status is applied only to clips that
                            // already have an out timecode.
                            if (item.TcOutTimeCode != null)
                            {
                                item.ArchiveStatus = archiveStatus;
                            }

                            item.CreatedSuccess = true;

                            // The out timecode is recomputed only when outOffset is below 900000;
                            // otherwise the clip keeps its existing GBOutTimeCode.
                            if (pMetadata.outOffset < 900000)
                            {
                                var tc = LinXManager.Instance.LaltcAndFieldOperation(pMetadata.tcIn, pMetadata.outOffset, LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_ADDFIELD);
                                item.GBOutTimeCode = tc.ToTimeCode();
                            }

                            // Decodes the name bytes with the default encoding, from index 0 up to
                            // the length reported by StringHelper.GetOverIndex.
                            var name = EncodingHelper.DefaultEncoding.GetString(pMetadata.name, 0, StringHelper.GetOverIndex(pMetadata.name));
                            item.ClipName = name;

                            item.SetKeywords(pMetadata.keywordArray);
                            item.RaiseKeyWordChanged();

                            tmp = true;
                        }
                    }

                    // AddVirtualClipsToPlst runs once per board, after all of that board's
                    // matching clips are updated.
                    if (tmp)
                    {
                        storyBoard.AddVirtualClipsToPlst();
                    }
                }
                else if (storyBoard.Mode == ModeType.NewsLine)
                {
                    // NewsLine clips always take the archive status, name and keywords.
                    // CreatedSuccess and the out timecode are left unchanged.
                    foreach (var item in storyBoard.GetClipList())
                    {
                        if (item.Pos == iPos
                            && item.ChannelId == bCh
                            && serverid == item.SourceServerId)
                        {
                            var name = EncodingHelper.DefaultEncoding.GetString(pMetadata.name, 0, StringHelper.GetOverIndex(pMetadata.name));
                            item.ArchiveStatus = archiveStatus;
                            item.ClipName = name;

                            item.SetKeywords(pMetadata.keywordArray);
                            item.RaiseKeyWordChanged();
                            LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::UpdateStoryBoardInfo Clip:{0}, Name:{1}, Keywords:{2}", item.LSMID, item.ClipName, pMetadata.keywordArray.GetString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds a board by its destination playout position and server id. It returns the first
        /// match in list order, or null.
        /// </summary>
        public static StoryBoard GetStoryBoardByLsmPos(uint serverid, uint lsmPos)
        {
            return StoryBoardList.FirstOrDefault(sbItem => lsmPos == sbItem.DesPos && serverid == sbItem.Serverid);
        }

        public static StoryBoard GetCurrentDealStoryBoard()
        {
            return CurrentStoryBoard;
        }

        /// <summary>
        /// Instance wrapper that lets the interface reach the static current board.
        /// </summary>
        public StoryBoard GetCurrentDealStoryBoardM()
        {
            return GetCurrentDealStoryBoard();
        }

        public static void SetCurrentStoryBoard(StoryBoard storyBoard)
        {
            CurrentStoryBoard = storyBoard;
        }

        /// <summary>
        /// Creates or reuses a board and puts it at the head of the list. Flush runs first, so the
        /// only empty board that can remain is the head.
        /// </summary>
        public static StoryBoard AddStoryBoard()
        {
            var mode = SessionManager.Instance.GetCurrentMode();
            Flush();
            string name = DateTime.Now.ToString(CultureInfo.InvariantCulture);

            StoryBoard newSb;
            if (StoryBoardList.Count > 0)
            {
                var sb = StoryBoardList[0];
                // An empty head board with the current mode is reused: it is taken out here and
                // put back at index 0 below.
                if (sb.Count == 0 && sb.Mode == mode)
                {
                    newSb = sb;
                    StoryBoardList.Remove(newSb);
                    newSb.SetStoryBoardMode(mode);
                }
                else
                {
                    // A new board gets the head's Index plus one. Example: head Index 4 gives 5,
                    // and an empty list gives 1. The name is the current time in invariant
                    // culture.
                    newSb = new StoryBoard(name, sb.Index + 1, mode);
                }
            }
            else
            {
                newSb = new StoryBoard(name, 1, mode);
            }

            InsertStoryBoard(0, newSb);
            // Every mode other than Default and File needs a free playout position. An id of 0 or
            // less means none is free, so the board is taken out again and null is returned.
            if (newSb.Mode != ModeType.Default && newSb.Mode != ModeType.File)
            {
                var id = ServerManager.GetUseablePlyPos();
                if (id <= 0)
                {
                    StoryBoardList.Remove(newSb);
                    return null;
                }

                newSb.DesPos = id;
            }

            newSb.ReSet();

            return newSb;
        }

        public static void RefreshSession()
        {
            StoryBoardSession.Instance.Refresh(StoryBoardList);
        }

        /// <summary>
        /// Handles only the first controlled program channel and the channel right after it, which
        /// is treated as preview. Example: program index 2 means channel 3 updates
        /// CurrentPrvStatus, channel 2 is handled as program, and channel 5 returns at once.
        /// </summary>
        public static void ChannelEventHandler(uint serverId, LAL_CHANNEL_STATUS_INFO stChInfo, ChannelTakeStatus status)
        {
            // LoadToChannel is read once, so every check below uses the same pending load even if
            // a new preload replaces it meanwhile.
            var loadToChannel = LoadToChannel;
            var chId = stChInfo.channelStatus.channelDetail.index;
            var pgmChId = ServerManager.GetFirstControlledPgmIndex();
            if (chId == pgmChId + 1)
            {
                CurrentPrvStatus = stChInfo.channelStatus.channelDetail.status;
            }
            else if (chId != pgmChId)
            {
                return;
            }

            var clipUmid = stChInfo.channelStatus.channelDetail.clipUMID.ToDefaultCodingString();
            // A pending preload is confirmed only when the channel type matches and the channel
            // reports the clip's UMID. The board then records the clip as loaded and the pending
            // load is cleared; on a mismatch it stays pending for a later event.
            if (loadToChannel != null)
            {
                var storyBoard = loadToChannel.StoryBoard;
                // A pending load with no board returns here and skips RefreshChStatus.
                if (storyBoard == null)
                {
                    return;
                }
                var clip = loadToChannel.Clip;
                if (chId == pgmChId)
                {
                    if (loadToChannel.ChannelType == McrChannelType.PGM && clip.ClipUmid.Equals(clipUmid))
                    {
                        storyBoard.SetLoadedClipOnPgm(clip);
                        LoadToChannel = null;
                    }
                }
                else
                {
                    if (loadToChannel.ChannelType == McrChannelType.PRV && clip.ClipUmid.Equals(clipUmid))
                    {
                        storyBoard.SetLoadedClipOnPrv(clip);
                        LoadToChannel = null;
                    }
                }
            }

            RefreshChStatus(serverId, status);
        }

        /// <summary>
        /// Ignores servers other than the attached one. A Release status clears all board tracking;
        /// any other status goes to the current board, then to the program and preview boards when
        /// they differ from it.
        /// </summary>
        public static void RefreshChStatus(uint serverId, ChannelTakeStatus status)
        {
            if (serverId != ServerManager.GetAttachedServerId())
            {
                return;
            }
            if (status == ChannelTakeStatus.Release)
            {
                NoCurrentStoryBoard();
                return;
            }

            var currentSb = CurrentStoryBoard;
            if (currentSb != null)
            {
                currentSb.RefreshChStatus(serverId, status);
            }
            var pgm = PgmStoryBoard;
            if (pgm != currentSb && pgm != null)
            {
                pgm.RefreshChStatus(serverId, status);
            }
            var prv = PrvStoryBoard;
            if (prv != currentSb && prv != null)
            {
                prv.RefreshChStatus(serverId, status);
            }
        }

        /// <summary>
        /// Restarts the search after each removal, because an ObservableCollection cannot be
        /// changed while it is being enumerated.
        /// </summary>
        private static void Flush()
        {
            for (var storyBoard = GetCanDeleteItem(); storyBoard != null; storyBoard = GetCanDeleteItem())
            {
                StoryBoardList.Remove(storyBoard);
            }
        }

        /// <summary>
        /// Returns the first empty board that is not at position 0. The head is kept even when
        /// empty, so AddStoryBoard can reuse it.
        /// </summary>
        private static StoryBoard GetCanDeleteItem()
        {
            var currentPos = 0;
            foreach (var storyBoard in StoryBoardList)
            {
                if (storyBoard.Count == 0 && currentPos != 0)
                {
                    return storyBoard;
                }
                currentPos++;
            }

            return null;
        }

        /// <summary>
        /// Numbers boards of the same mode from the end of the list, so the oldest (last) is 1.
        /// Example: same-mode boards with Index 7, 6, 5 in list order and sb.Index 6 give totalNum
        /// 3 and curIndex 2, which returns 3 - 2 + 1 = 2. The result is 0 when no board has sb's
        /// Index.
        /// </summary>
        public static int GetStoryBoardReIndexByMode(StoryBoard sb)
        {
            var curIndex = 0;
            var totalNum = 0;
            var bFound = false;

            foreach (var storyBoard in StoryBoardList)
            {
                if (storyBoard.Mode == sb.Mode)
                {
                    totalNum++;
                    if (storyBoard.Index == sb.Index)
                    {
                        curIndex = totalNum;
                        bFound = true;
                    }
                }
            }

            if (!bFound)
                return 0;
            return totalNum - curIndex + 1;
        }

        public static List<StoryBoard> GetStoryBoardByMode(ModeType mode)
        {
            return StoryBoardList.Where(p => p.Mode == mode).ToList();
        }

        /// <summary>
        /// Only acts when the current board is in NewsLine mode; otherwise it does nothing.
        /// </summary>
        public static void RemoveUnCompleteItems()
        {
            StoryBoard sb = GetCurrentDealStoryBoard();
            if (sb != null)
            {
                if (sb.Mode == ModeType.NewsLine)
                    sb.RemoveUnCompleteItems();
            }
        }

        public static bool IsEmpty()
        {
            if (StoryBoardList.Count == 0)
                return true;
            return false;
        }

        /// <summary>
        /// 清楚StoryboardDB内数据
        /// </summary>
        /// <param name="removeFormServer">如果为真，将生成Playlist的GB联动清除Timeline中的Playlist</param>
        public static void ClearAll(Boolean removeFormServer = false)
        {
            LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::ClearAll RemoveFromServer:{0}", removeFormServer);

            var bOnAirClear = false;
            lock (SyncRoot)
            {
                for (var i = StoryBoardList.Count; i >= 1; i--)
                {
                    var currentStoryboard = StoryBoardList[i - 1];

                    // 外联清除操作
                    if (removeFormServer)
                    {
                        // When clearing from the server, an STP or NewsLine board that is on air
                        // is kept with a warning. A created one gets a server delete request but
                        // stays in the local list here. File boards are deleted locally, and
                        // boards of any other mode are left alone.
                        switch (currentStoryboard.Mode)
                        {
                            case ModeType.STP:
                            case ModeType.NewsLine:
                                if (currentStoryboard.IsOnAir())
                                {
                                    var stringToNotify = string.Format(LanguageResourceManager.Instance.LocalizationResource("Resource.StoryBoard.DelAllOnAirMsg", "The Playlist {0} is loaded to the PGM, it can't be deleted.", ""), currentStoryboard.PlstName);
                                    stringToNotify.SendToNotify(MessageTypes.Warning, NotifyFlags.Mcr | NotifyFlags.Local);
                                    bOnAirClear = true;
                                    continue;
                                }
                                if(currentStoryboard.CreatedSuccess)
                                {
                                    LinXManager.Instance.LalDeletePlaylist(currentStoryboard);
                                }
                                break;
                            case ModeType.File:
                                DeleteStoryBoard(currentStoryboard, false);
                                break;
                        }
                    }
                    else
                    {
                        DeleteStoryBoard(currentStoryboard, false);
                    }
                }
            }
            // The key frame directory is deleted only when no board was kept for being on air.
            if (!bOnAirClear)
                IOHelper.DeleteKeyFrameDirectory();

            // The session is refreshed once after the loop, because each DeleteStoryBoard call
            // above skips its own refresh.
            RefreshSession();
            NoCurrentStoryBoard();
        }

        /// <summary>
        /// 清楚StoryboardDB内数据
        /// </summary>
        public static void ClearAllEventFromServer()
        {
            LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::ClearAllEventFromServer begin.");

            lock (SyncRoot)
            {
                for (var i = StoryBoardList.Count; i >= 1; i--)
                {
                    var currentStoryboard = StoryBoardList[i - 1];
                    if (currentStoryboard.Mode != ModeType.File && currentStoryboard.Mode != ModeType.Default)
                    {
                        DeleteStoryBoard(currentStoryboard, false);
                    }
                }
            }
            RefreshSession();
            NoCurrentStoryBoard();

            LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::ClearAllEventFromServer end.");
        }

        /// <summary>
        /// 强制将要创建的StoryBoard插入到指定的索引位置
        /// </summary>
        /// <param name="sbIndex">要插入的素引位置</param>
        /// <param name="storyBoard">要插入的StoryBoard</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void InsertStoryBoard(Int32 sbIndex, StoryBoard storyBoard)
        {
            // Synchronized on a static method serializes concurrent calls; the insert itself runs
            // through the UI-thread dispatcher.
            DispatcherHelper.InvokeOnUi(() => StoryBoardList.Insert(sbIndex, storyBoard));
        }

        /// <summary>
        /// 移除指定的StoryBoard
        /// </summary>
        /// <param name="sb">要移除的StoryBoard</param>
        /// <returns>是否成功，失败则保持原来的StoryBoard</returns>
        public static Boolean RemoveStoryBoard(StoryBoard sb, bool removeFormServer = false)
        {
            if (sb.Mode == ModeType.Default)
            {
                DeleteStoryBoard(sb);
                return true;
            }

            if (sb.Mode == ModeType.NewsLine)
            {
                if (sb.CreatedSuccess && removeFormServer && sb.ExistOnServer())
                {
                    // 先向GB发送删除消息，等收到GB回复再删除本地一条回放
                    LinXManager.Instance.LalDeletePlaylist(sb);
                }
                else
                {
                    DeleteStoryBoard(sb);
                    return true;
                }
            } 
            else if (sb.Mode == ModeType.File)
            {
                // 本地文件类型，直接删除
                DeleteStoryBoard(sb);
                return true;

            }
            else if (sb.Mode == ModeType.STP)
            {
                if (!removeFormServer)
                {
                    // 直接删除
                    DeleteStoryBoard(sb);
                    return true;
                }
                
                // 在预案机上，需要先发送删除消息到GB，GB删除完成后，再删除本地。
                if (sb.IsOnAir())
                {
                    var stringToNotify = String.Format(LanguageResourceManager.Instance.LocalizationResource("Resource.StoryBoard.DelAllOnAirMsg", "The Playlist {0} is loaded to the PGM, it can't be deleted.", ""), sb.PlstName);
                    stringToNotify.SendToNotify(MessageTypes.Warning, NotifyFlags.Mcr | NotifyFlags.Local);
                }
                else if (sb.CreatedSuccess)
                {
                    if (sb.ExistOnServer())
                        LinXManager.Instance.LalDeletePlaylist(sb);
                    else
                        DeleteStoryBoard(sb);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 直接删除联机上的一个StoryBoard，如果刷新则刷新Session
        /// </summary>
        /// <param name="sb">要删除的StoryBoard</param>
        /// <param name="needRefreshSession">是否刷新Session</param>
        public static void DeleteStoryBoard(StoryBoard sb, Boolean needRefreshSession = true)
        {
            if (StoryBoardRemoveEventHandler != null)
            {
                StoryBoardRemoveEventHandler(null, new StoryBoardEventArgs(sb));
            }
            DispatcherHelper.InvokeOnUi(() => StoryBoardList.Remove(sb));
            if (needRefreshSession)
            {
                RefreshSession();
            }

            IOHelper.DeleteDirctory(sb.KeyFrameFolder);
            UnloadStoryBoard(sb);
            if (sb == _currentStoryBoard)
            {
                // Written directly, so PreviousStoryBoard is not set to the deleted board.
                _currentStoryBoard = null;
            }
            Core.Core.Messenger.MessageSender.SendMessage(new TimeLineDeletePlayListerMessage(sb.StoryBoardGuid));
        }

        /// <summary>
        /// 相应外联和删除指定StoryBoard中的一个ClipInfo，如果发送外联消息则放弃其他操作
        /// </summary>
        /// <param name="storyBoardGuid">要删除的ClipInfo所属StoryBoard的GUID</param>
        /// <param name="clipGuid">要删除的ClipInfo的GUID</param>
        /// <returns>是否成功</returns>
        public static bool DeleteClip(string storyBoardGuid, string clipGuid)
        {
            LogWriter.Write(TraceEventType.Information, "StoryBoardDataBase::DeleteClip StoryBoard:{0} Clip:{1}", storyBoardGuid, clipGuid);

            var storyBoard = GetStoryBoardByGuid(storyBoardGuid);
            if (storyBoard == null) return false;

            return storyBoard.RemoveItemOnServer(clipGuid);
        }

        /// <summary>
        /// Removes a clip whose creation failed and lets its board go on creating the rest.
        /// NewsLine matches only the head of the queue and dequeues it as "Failed"; STP matches
        /// anywhere in the board. The search stops at the first match, and nothing happens when
        /// none is found.
        /// </summary>
        public static void DeleteFailedClip(string clipGuid)
        {
            StoryBoard currentRunningStoryBoard = null;

            List<StoryBoard> list = new List<StoryBoard>();
            lock (SyncRoot)
            {
                list = StoryBoardList.ToList();
            }

            foreach (var storyBoard in list)
            {
                if (storyBoard.Mode == ModeType.NewsLine)
                {
                    var normalClip = storyBoard.PeekNextClip();
                    if (normalClip != null && normalClip.ClipGuid == clipGuid)
                    {
                        storyBoard.DequeueClip("Failed");
                        currentRunningStoryBoard = storyBoard;
                        break;
                    }
                }
                else if (storyBoard.Mode == ModeType.STP)
                {
                    var stpClip = storyBoard.GetClipByGuid(clipGuid);
                    if (stpClip != null)
                    {
                        storyBoard.DeleteFailedClip(stpClip.ClipGuid);
                        currentRunningStoryBoard = storyBoard;
                        break;
                    }
                }
            }
            
            if (currentRunningStoryBoard != null)
            {
                currentRunningStoryBoard.ContinueCreating();
            }
        }

        /// <summary>
        /// 按照Guid在Programme/Montage/Refernce获得StoryBoard
        /// </summary>
        /// <param name="storyBoardGuid"></param>
        /// <returns></returns>
        public static StoryBoard GetStoryBoardByGuid(string storyBoardGuid)
        {
            return StoryBoardList.FirstOrDefault(x => x.StoryBoardGuid == storyBoardGuid);
        }

        /// <summary>
        /// 按照Guid在Programme/Montage/Refernce获得StoryBoard
        /// </summary>
        /// <param name="storyBoardGuid"></param>
        /// <returns></returns>
        public static StoryBoard GetStoryBoardByGuid(Guid storyBoardGuid)
        {
            return StoryBoardList.FirstOrDefault(x => x.StoryBoardGuid == storyBoardGuid.ToString());
        }

        /// <summary>
        /// 按照Guid在StoryBoard内部获得ClipInfo
        /// </summary>
        /// <param name="clipGuid"></param>
        /// <returns></returns>
        public static ClipInfo GetClipByGuid(string clipGuid)
        {
            // Returns the first non-null clip, searching boards in list order.
            return StoryBoardList.Select(storyBoard => storyBoard.GetClipByGuid(clipGuid)).FirstOrDefault(clip => clip != null);
        }

        /// <summary>
        /// Same search as GetClipByGuid, but it returns the owning board and works on a snapshot
        /// taken under the lock.
        /// </summary>
        public static StoryBoard GetStoryBoardByClipGuid(string clipGuid)
        {
            List<StoryBoard> list = new List<StoryBoard>();
            lock (SyncRoot)
            {
                list = StoryBoardList.ToList();
            }

            foreach (var sb in list)
            {
                if (sb.GetClipByGuid(clipGuid) != null)
                    return sb;
            }
            return null;
        }

        /// <summary>
        /// The filter runs under the lock; the action runs afterwards on the copied list, so it may
        /// add or remove boards without breaking the loop.
        /// </summary>
        public static void UpdateStoryBoards(Func<StoryBoard, bool> filter, Action<StoryBoard> action)
        {
            List<StoryBoard> list = new List<StoryBoard>();
            lock (SyncRoot)
            {
                list = StoryBoardList.Where(filter).ToList();
            }
            foreach (var storyBoard in list)
            {
                action(storyBoard);
            }
        }

        #region PreloadClip

        // MCR_8802-976 preload a clip on preview
        public static void PreloadClipOnPreview(StoryBoard storyboard, ClipInfo clip)
        {
            LogWriter.Write(TraceEventType.Information, "PreloadClipOnPreview {0}", clip.SbIndex);

            // A negative preview index means the attached remote is not active. The warning names
            // a train clip by ClipName and any other clip by LSMID.
            int ch = ServerManager.GetPgmPrvIndex();
            if (ch < 0)
            {
                String.Format("Preload {0} failed, attached remote is not activated", clip.IsTrain() ? clip.ClipName : clip.LSMID).SendToNotify(MessageTypes.Warning, NotifyFlags.None);                
                return;
            }
            
            // Setting PrvStoryBoard clears the preview clip of the board it replaces. The pending
            // load is recorded before the request is sent, so ChannelEventHandler can confirm it
            // when the channel reports the UMID. A preview preload replaces any pending program
            // preload, because there is only one LoadToChannel.
            PrvStoryBoard = storyboard;
            LoadToChannel = new LoadToChannel(storyboard, clip, McrChannelType.PRV);
            // One bit per channel: channel 3 gives 8. The byte cast can hold only channel indices
            // 0 through 7.
            var onAirChannels = 1 << ch;
            LinXManager.Instance.LalPreloadClipLsmt(clip, storyboard, (byte)onAirChannels);
        }

        // MCR_8802-976 preload a clip on program
        public static void PreloadClipOnProgram(StoryBoard storyboard, ClipInfo clip)
        {
            // Same flow as PreloadClipOnPreview, but it uses the first controlled program channel
            // and sets PgmStoryBoard.
            LogWriter.Write(TraceEventType.Information, "PreloadClipOnProgram {0}", clip.SbIndex);

            int ch = ServerManager.GetFirstControlledPgmIndex();
            if (ch < 0)
            {
                String.Format("Preload {0} failed, attached remote is not activated", clip.IsTrain() ? clip.ClipName : clip.LSMID).SendToNotify(MessageTypes.Warning, NotifyFlags.None);
                return;
            }

            PgmStoryBoard = storyboard;
            LoadToChannel = new LoadToChannel(storyboard, clip, McrChannelType.PGM);
            var onAirChannels = 1 << ch;
            LinXManager.Instance.LalPreloadClipLsmt(clip, storyboard, (byte)onAirChannels);
        }
        #endregion
    }
}
