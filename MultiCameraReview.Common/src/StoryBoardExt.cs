/*
 * Keeps a StoryBoard's clip collections in step with the playback server's playlist and with the
 * UI. Three collections are involved: ClipList holds the visible clips, CacheClipList holds clips
 * that are deferred until LoadCacheClipList runs, and WaitToQueue holds highlight clips that are
 * still waiting to be created. UI-bound list changes run through DispatcherHelper.InvokeOnUi,
 * mostly under CreatePlstLock and then SyncRoot, in that order. Server work is handed to
 * sb.Provider, which GenerateNamePrivoder chooses from sb.Mode. Removals send
 * TimeLineDeletePlayListerMessage when the list empties and refresh the marker when the head clip
 * changes.
 */
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Common.StoryBoardModel;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using Lib.Base;
using Lib.Common.Time;
using MCRTimeline.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using ObroRen;
using MultiCameraReview.Common.CommonEntity;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Common.Message;

namespace MultiCameraReview.Common
{
    public static class StoryBoardExt
    {
        /// <summary>
        /// Returns the storyboard to its not-yet-created state: creation flags off, server id 0,
        /// empty Umid, load panel collapsed, not selected or expanded. ClipList and CacheClipList
        /// are left as they are.
        /// </summary>
        public static void ReSet(this StoryBoard sb)
        {
            sb.ClearLoadedClip();
            sb.Created = false;
            sb.CreatedSuccess = false;
            sb.Serverid = 0;
            sb.Umid = string.Empty;
            sb.IsReload = false;
            sb.LoadPlVisibility = System.Windows.Visibility.Collapsed;
            sb.IsSelected = false;
            sb.IsExpanded = false;
        }

        public static bool AddItem(this StoryBoard sb, ClipInfo clipNew, bool addInCacheList = false)
        {
            // Passing -1 makes the other overload append at the end, and isValid stays false, so
            // the Provider is still asked to add the clip.
            return AddItem(sb, clipNew, -1, addInCacheList);
        }

        /// <summary>
        /// A missing key frame is swapped for the default thumbnail first, so both cached and live
        /// clips carry a usable path. With addInCacheList the clip only goes to CacheClipList and
        /// true is returned without any UI or Provider work. Otherwise the clip is put into
        /// ClipList on the UI thread and, unless isValid is set, the Provider must accept it. If
        /// the Provider refuses, the clip is removed again and false is returned.
        /// </summary>
        public static bool AddItem(this StoryBoard sb, ClipInfo clipNew, int index, bool addInCacheList = false, bool isValid = false)
        {
            if (!File.Exists(clipNew.KeyFramePath))
            {
                LogWriter.Write(TraceEventType.Information, "StoryBoard::AddItem ImagePath doesn't exist, use default one.");
                clipNew.KeyFramePath = BitmapHelper.GetDefaultThumbnailPath();
            }
            if (addInCacheList)
            {
                sb.CacheClipList.Add(clipNew);
                return true;
            }
            sb.UpdateHasNextValue();

            // Clip item creating
            DispatcherHelper.InvokeOnUi(() =>
            {
                // Same lock order as CopyClipsTo(StoryBoard), CreatePlstLock then SyncRoot, so the
                // two paths take the locks in one order.
                lock (sb.CreatePlstLock)
                {
                    lock (sb.SyncRoot)
                    {
                        if (index >= 0)
                        {
                            LogWriter.Write(TraceEventType.Information, String.Format("StoryBoard::CreateClips Inserting clip : " +
                                                                                             "Channel name : {0} - Server name : {1} - Position : {2}",
                                                                                             clipNew.ChannelName, clipNew.SourceServerName, index));
                            sb.ClipList.Insert(index, clipNew);
                        }
                        else
                        {
                            // The lambda captures index itself, not a copy, so the append position
                            // written here is also the position the rollback below removes. For
                            // example, with sb.Count at 3 the log reports position 3, and a later
                            // Provider refusal removes index 3.
                            index = sb.Count;
                            LogWriter.Write(TraceEventType.Information, String.Format("StoryBoard::CreateClips Adding clip : " +
                                                                                             "Channel name : {0} - Server name : {1} - Position : {2}",
                                                                                             clipNew.ChannelName, clipNew.SourceServerName, index));
                            sb.ClipList.Add(clipNew);
                        }

                        // In stand-alone mode the first clip is also added to the cache clip list.
                        if (sb.Mode == ModeType.StandAlone && sb.Count == 1)
                        {
                            sb.CacheClipList.Add(clipNew);
                        }
                    }
                }
                // The new clip becomes the selection. When it is the only clip, the marker is
                // refreshed because the head of the list has changed.
                sb.SelectClip(clipNew);
                if (sb.Count == 1)
                {
                    sb.Provider.RefreshMarker();
                }
            });
            // Short-circuit: when isValid is true the Provider is never called and the add counts
            // as successful.
            if (!isValid && !sb.Provider.AddItem(clipNew))
            {
                // The rollback uses the default isDeleteKeyFrame, so the clip's key frame file is
                // deleted too. If this empties the list, the delete-playlist message is sent.
                RemoveItem(sb, index);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves every deferred clip from CacheClipList into ClipList, keeping their order, on the
        /// UI thread under CreatePlstLock only. SyncRoot is not taken here.
        /// </summary>
        public static void LoadCacheClipList(this StoryBoard sb)
        {
            LogWriter.Write(TraceEventType.Information, "StoryBoard::LoadCacheClipList " +
                                                               "CacheClipList.Count:{0} ClipList.Count:{1} Strat.", sb.CacheClipList.Count, sb.ClipList.Count);
            if (sb.CacheClipList.Count == 0)
            {
                return;
            }
            // An empty cache returns before this point, so nothing is dispatched to the UI in that
            // case.
            sb.UpdateHasNextValue();

            // Clips item loading
            DispatcherHelper.InvokeOnUi(() =>
            {
                lock (sb.CreatePlstLock)
                {
                    if (sb.CacheClipList.Count > 0)
                    {
                        foreach (var item in sb.CacheClipList)
                        {
                            sb.ClipList.Add(item);
                            // Count reaches 1 only when the first cached clip lands in an empty
                            // storyboard, so the marker is refreshed at most once per call.
                            if (sb.Count == 1)
                            {
                                sb.Provider.RefreshMarker();
                            }
                        }
                    }
                    // Clearing the cache inside the same lock keeps a second call from adding the
                    // same clips twice.
                    sb.CacheClipList.Clear();
                }
            });
        }

        /// <summary>
        /// Positions from 0 up to ClipList.Count are accepted, and Count itself means append. A
        /// larger iPos is silently ignored.
        /// </summary>
        public static void InsertItem(this StoryBoard sb, int iPos, ClipInfo stClip)
        {
            lock (sb.CreatePlstLock)
            {
                if (iPos <= sb.ClipList.Count)
                {
                    DispatcherHelper.InvokeOnUi(() => sb.ClipList.Insert(iPos, stClip));
                    LogWriter.Write(TraceEventType.Information, "StoryBoard::InsertItem SbPos:{0} ItemPos:{1}",
                                          sb.DesPos, iPos);
                }
            }
            // Position 0 is always within range, so the insert happened and the head clip changed.
            // The marker refresh runs after the lock has been released.
            if (iPos == 0)
            {
                sb.Provider.RefreshMarker();
            }
        }

        #region Replay mode ONLY
        /// <summary>
        /// Looks only at the last clip. It returns true when that clip's ClipUmid equals trainId,
        /// its TcIn equals timeCode, and PGMOnClickHelper.SelectPGMOnClick is off. An empty list
        /// returns false.
        /// </summary>
        public static bool Include(this StoryBoard sb, string trainId, TimeCode timeCode)
        {
            int indexLast = sb.ClipList.Count - 1;
            if (indexLast >= 0)
            {
                var clip = sb.ClipList[indexLast];
                LogWriter.Write(TraceEventType.Information, "StoryBoard::Include trainId:{0} clipUmid:{1}", trainId, clip.ClipUmid);
                if (clip.ClipUmid.Equals(trainId))
                {
                    if (clip.TcInTimeCode.Equals(timeCode) && !PGMOnClickHelper.SelectPGMOnClick)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Appends one serialisable node entry per clip under SyncRoot. Existing entries in
        /// sbNode.ClipInfo are kept, not cleared. A null TcOut becomes an empty string, FrameRate
        /// is taken from the TcIn time code, and IsLoaded is always written as false.
        /// </summary>
        public static void CopyClipsTo(this StoryBoard sb, ref StoryBoardNodeStoryBoardInfo sbNode)
        {
            lock (sb.SyncRoot)
            {
                foreach (var item in sb.ClipList)
                {
                    var clip = new StoryBoardNodeStoryBoardInfoClipInfo
                    {
                        Name = item.ClipName,
                        ChannelName = item.ChannelName,
                        SourceServerName = item.SourceServerName,
                        PageID = item.Page,
                        PageIndex = item.PageIndex,
                        TcIn = item.TcInTimeCode.ToString(),
                        TcOut = item.TcOutTimeCode == null ? "" : item.TcOutTimeCode.ToString(),
                        FrameRate = item.TcInTimeCode.FrameRate,
                        Pos = item.Pos,
                        ChId = item.ChannelId,
                        Umid = item.ClipUmid,
                        IsExternal = item.IsExternal,
                        IsLoaded = false,
                        DesServerid = item.DesServerId,
                        SourceServerid = item.SourceServerId,
                        OldChannelId = item.OldChannelId,
                        OldChannelName = item.OldChannelName,
                        OldSourceServerId = item.OldSourceServerId,
                        OldDesServerId = item.OldDesServerId,
                        MakeLocal = item.MakeLocal,
                        Durtion = item.Durtion,
                        AddToPLSuccess = item.AddToPLSuccess,
                        ImagePath = item.KeyFramePath,
                        GbTcIn = item.GBInTimeCode.ToString(),
                        GbTcOut = item.GBOutTimeCode.ToString(),
                        SuperlsmChannel = item.SuperlsmChannel,
                        VideoFxType = item.VideoFxType,
                        VideoFxDur = item.VideoFxDur,
                        IsVisibility = item.IsVisibility,
                        KeywordArray = item.KeywordArray,
                        ServerIP = item.ServerIp,
                        TrainId = item.TrainId
                    };
                    sbNode.ClipInfo.Add(clip);
                }
            }
        }
        /// <summary>
        /// Despite the argument order, the copy goes from tempStoryBoard into sb: sb's ClipList is
        /// emptied and refilled. The clip objects themselves are shared, not cloned. Each one is
        /// rebound to this storyboard's guid, drag handler and refresh handler.
        /// </summary>
        public static void CopyClipsTo(this StoryBoard sb, StoryBoard tempStoryBoard)
        {
            lock (sb.CreatePlstLock)
            {
                DispatcherHelper.InvokeOnUi(() =>
                {
                    lock (sb.SyncRoot)
                    {
                        sb.ClipList.Clear();
                        tempStoryBoard.GetClipList().ForEach(o =>
                        {
                            o.StoryboardIdentifier = sb.StoryBoardGuid;
                            o.ClipDragHandler = sb.Provider.Move;

                            sb.ClipList.Add(o);
                            o.RefreshStoryBoardHandler = sb.RefreshStoryBoardInfo;
                        });
                    }
                });
            }
        }
        /// <summary>
        /// Applies one video effect type and duration to every clip. The clips are also rebound to
        /// this storyboard's guid and callbacks.
        /// </summary>
        public static void PlayListUpdateHeader(this StoryBoard sb, LAL_VIDEOEFFECTTYPE videoFxType, UInt16 videoFxDur, uint dwSpeed)
        {
            // The mode is read once, before dispatching, and the lambda uses that captured value.
            var isSmartReplay = sb.Mode == ModeType.SmartReplay;
            LogWriter.Write(TraceEventType.Information, "StoryBoard::PlayListUpdateHeader StoryBoard Count:{0}", sb.Count);
            lock (sb.CreatePlstLock)
            {
                DispatcherHelper.InvokeOnUi(() =>
                {
                    sb.GetClipList().ForEach(o =>
                    {
                        // Update the values of each clip.
                        o.VideoFxType = videoFxType;
                        o.VideoFxDur = videoFxDur;
                        if (!isSmartReplay)
                        {
                            // Speed maps as 300 / dwSpeed. For example, 100 gives 3.0 and 300
                            // gives 1.0. Because the division is done in double, a dwSpeed of 0
                            // produces positive infinity rather than an exception. SmartReplay
                            // clips keep their existing value.
                            o.SuperlsmChannel = (float)(300d / (dwSpeed * 1d));
                        }

                        o.StoryboardIdentifier = sb.StoryBoardGuid;

                        // Set callbacks for the clips.
                        o.ClipDragHandler = sb.Provider.Move;
                        o.RefreshStoryBoardHandler = sb.RefreshStoryBoardInfo;
                    });
                });
            }
        }
        /// <summary>
        /// Returns true only when the server playlist has the same number of elements and every
        /// position matches on umid, TcIn (converted by StructHelper.ToTimeCode) and duration.
        /// Order therefore matters, and swapping two identical-count clips makes the result false.
        /// </summary>
        public static bool CompareToPlst(this StoryBoard sb,
            CommonEntity.MCR_DATABASE_PLAYLISTINFO plstInfo)
        {
            var temp = sb.GetClipList();
            if (plstInfo.MCR_PLAYLIST_ELEMENT_METADATAs.Count != temp.Count)
            {
                return false;
            }

            int index = 0;
            foreach (var clip in temp)
            {
                var item = plstInfo.MCR_PLAYLIST_ELEMENT_METADATAs[index];
                var tcIn = StructHelper.ToTimeCode(item.tcIn);
                index++;
                if (!item.umid.Equals(clip.ClipUmid) || !tcIn.Equals(clip.TcInTimeCode) || item.duration != clip.Durtion)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns a new list whose clip objects are shared with ClipList. It is taken without
        /// SyncRoot, so callers can iterate it while ClipList changes.
        /// </summary>
        public static List<ClipInfo> GetClipList(this StoryBoard sb)
        {
            return sb.ClipList.ToList();
        }

        public static void SetLastTcOut(this StoryBoard sb, TimeCode timeCode)
        {
            // Nothing happens on an empty list. Only the last clip gets the TcOut, which closes
            // the clip still being recorded.
            if (sb.ClipList.Any())
            {
                sb.ClipList.ElementAt(sb.ClipList.Count - 1).TcOutTimeCode = timeCode;
            }
        }

        /// <summary>
        /// Drops every clip that never received a TcOut. This method sends no delete message and
        /// does no marker refresh, even if the list ends up empty.
        /// </summary>
        public static void RemoveUnCompleteItems(this StoryBoard sb)
        {
            lock (sb.SyncRoot)
            {
                sb.ClipList.RemoveAll(
                    item => item.TcOutTimeCode == null);
            }
        }

        /// <summary>
        /// Indices outside 0..Count-1 are ignored. The clip is read before CreatePlstLock is taken,
        /// and the actual removal happens under that lock.
        /// </summary>
        public static void RemoveItem(this StoryBoard sb, int iIndex, bool isDeleteKeyFrame = true)
        {
            if (iIndex >= sb.ClipList.Count || iIndex < 0)
            {
                return;
            }
            var clip = sb.ClipList[iIndex];
            lock (sb.CreatePlstLock)
            {
                sb.RemoveClip(clip);
            }

            // Key frames are deleted unless the caller passes false. After that, an emptied list
            // sends the delete-playlist message and returns without a marker refresh.
            if (isDeleteKeyFrame)//need to delete key frame files as this item failed to add to plst,may be the clip do not exist if remove train from trainList.
            {
                IOHelper.DeleteEntityFrame(clip.KeyFramePath, false);
            }

            if (sb.ClipList.Count == 0)
            {
                MessageSender.SendMessage(new TimeLineDeletePlayListerMessage(sb.StoryBoardGuid));
                return;
            }

            // Removing index 0 changes the head clip, so the marker is refreshed.
            if (iIndex == 0)
            {
                sb.Provider.RefreshMarker();
            }
        }
        /// <summary>
        /// Finds the clip's position by guid under SyncRoot, then removes that element from the
        /// server playlist identified by Serverid and Umid and deletes the clip on the server. The
        /// local ClipList is not changed. True is returned only when the server requests were
        /// actually issued.
        /// </summary>
        public static bool RemoveItemOnServer(this StoryBoard sb, String clipGuid)
        {
            int index = 0;
            ClipInfo clip = null;
            lock (sb.SyncRoot)
            {
                foreach (var item in sb.ClipList)
                {
                    if (clipGuid == item.ClipGuid)
                    {
                        clip = item;
                        break;
                    }
                    index++;
                }
            }

            // An unknown guid returns false before any server call.
            if (clip == null)
            {
                return false;
            }

            // Remove on server if possible.
            if (clip.AddToPLSuccess && !clip.IsLoaded())
            {
                // Remove the element in playlist and delete the certain clip.
                // Wait until the storyBoard deleted then delete the clip.
                LinXManager.Instance.LalRemoveElementInPlaylist(sb.Serverid, sb.Umid, index, clip.ClipGuid);
                // Blocks the calling thread for 200 ms between the two server requests.
                Thread.Sleep(200);
                LinXManager.Instance.LalDeleteClip(clip);
                return true;
            }
            return false;
        }
        /// <summary>
        /// In HighLight mode, the head of WaitToQueue is dequeued first if its ClipUmid equals
        /// clipId. Only the head is checked. clip is then set back to null so the ClipList search
        /// below starts fresh.
        /// </summary>
        public static void RemoveItem(this StoryBoard sb, string clipguid, bool isDeleteKeyFrame = true, string clipId = "")
        {
            ClipInfo clip = null;

            if (sb.Mode == ModeType.HighLight)
            {
                // Try to remove from the internal queue.
                clip = sb.PeekNextClip();
                if (clip != null && clip.ClipUmid == clipId)
                {
                    sb.DequeueClip("Failed");
                }
                clip = null;
            }

            int index = 0;
            lock (sb.SyncRoot)
            {
                foreach (var item in sb.ClipList)
                {
                    // index is incremented before the comparison, so it is 1-based. A match at
                    // list position 0 leaves index at 1, which is what the head check below relies
                    // on.
                    index++;
                    if (item.ClipGuid == clipguid)
                    {
                        clip = item;
                        break;
                    }
                }
            }

            // When no clip has this guid, nothing else happens here, although the queue step above
            // may already have removed a clip.
            if (clip != null)
            {
                sb.RemoveClip(clip);
                if (isDeleteKeyFrame)//need to delete key frame files as this item failed to add to plst,may be the clip do not exist if remove train from trainList.
                {
                    IOHelper.DeleteEntityFrame(clip.KeyFramePath, false);
                }
                if (sb.ClipList.Count == 0)
                {
                    MessageSender.SendMessage(new TimeLineDeletePlayListerMessage(sb.StoryBoardGuid));
                    return;
                }

                // index 1 means the removed clip was at the head, so the marker is refreshed.
                if (index == 1)
                {
                    sb.Provider.RefreshMarker();
                }
            }
        }
        /// <summary>
        /// The server-side clip is deleted only when it was created successfully, still has no
        /// TcOut and has not been edited. In all cases the clip is removed locally and the static
        /// DeleteFailedClipEventHandler is raised with a null sender.
        /// </summary>
        public static void DeleteFailedClip(this StoryBoard sb, string clipGuid, string clipId = "")
        {
            var clip = sb.GetClipByGuid(clipGuid);
            if (clip != null && clip.TcOut.IsNullOrEmpty() && clip.Created && clip.CreatedSuccess && !clip.Edit)
            {
                MessageSender.SendMessage(new MarkMessage(default(TimeCode), PositionType.None));
                LinXManager.Instance.LalDeleteClip(clip);
            }
            sb.RemoveItem(clipGuid, clipId: clipId);
            if (StoryBoardDataBase.DeleteFailedClipEventHandler != null)
            {
                StoryBoardDataBase.DeleteFailedClipEventHandler(null, new ClipInfoEventArgs(sb, clipGuid));
            }
        }

        public static void Clear(this StoryBoard sb)
        {
            // The delete message is sent before the list is cleared. This method takes no lock and
            // does not go through the UI dispatcher.
            MessageSender.SendMessage(new TimeLineDeletePlayListerMessage(sb.StoryBoardGuid));
            sb.ClipList.Clear();
        }
        /// <summary>
        /// Turns off McrLoad on every clip while holding SyncRoot.
        /// </summary>
        public static void ClearAllMcrLoad(this StoryBoard sb)
        {
            lock (sb.SyncRoot)
            {
                foreach (var item in sb.ClipList)
                {
                    item.McrLoad = false;
                }
            }
        }

        #region LAL Invoke operation
        /// <summary>
        /// Verify the [clipUmid and idx] is in the playlist[lsmId] or not.
        /// </summary>
        /// <param name="umid"></param>
        /// <param name="index"></param>
        /// <param name="serverId"></param>
        /// <returns></returns>
        private static bool PlstItemOnChannel(this StoryBoard sb, String umid, int index, uint serverId)
        {
            // A default-constructed channel detail; channels equal to it are skipped in the scan
            // below.
            var ch = new LAL_CHANNEL_DETAIL();

            var chs = ServerManager.GetChannelPlstArray(serverId);
            if (chs == null)
            {
                return false;
            }
            foreach (var channel in chs)
            {
                // Only channels whose Mode_U8 is 2 and which differ from the default detail are
                // considered.
                if (channel.Mode_U8 == 2
                    && !channel.Equals(ch))
                {
                    // The channel's playlist LSMID bytes are decoded, trailing zeros are trimmed,
                    // and the result is turned into a playlist position. That position is compared
                    // with sb.desposField below.
                    var temp = (uint)StringHelper.GetPlstPosFromLsmid(EncodingHelper.DefaultEncoding.GetString(channel.playlistLSMID).TrimEndZero());
                    // The clip UMID is decoded only up to the index that StringHelper.GetOverIndex
                    // returns for the byte array.
                    var tempUmid =
                        EncodingHelper.DefaultEncoding.GetString(channel.clipUMID, 0, StringHelper.GetOverIndex(channel.clipUMID));

                    if (!tempUmid.IsNullOrEmpty()
                        && umid.Equals(tempUmid)
                        && index == channel.Position_U16
                        && temp == sb.desposField)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        public static void RefreshChStatus(this StoryBoard sb,
            uint serverId, ChannelTakeStatus status)
        {
            // Passes the channel status straight to the mode-specific Provider.
            sb.Provider.RefreshChStatus(serverId, status);
        }

        #region [For Drag]
        /// <summary>
        /// Succeeds only while a drag is pending (DragClip is set) and iPos equals both DragToIndex
        /// and a valid insert position. On success the dragged clip is marked as added, inserted,
        /// and handed back through the ref parameters. On failure both ref parameters are left
        /// untouched.
        /// </summary>
        public static bool InsertItem(this StoryBoard sb, int iPos, ref bool bDrag, ref ClipInfo clip)
        {
            if (iPos <= sb.ClipList.Count && sb.DragClip != null && sb.DragToIndex == iPos)
            {
                LogWriter.Write(TraceEventType.Information, "StoryBoard::InsertItem  drag success!");
                sb.DragClip.AddToPLSuccess = true;
                InsertItem(sb, iPos, sb.DragClip);
                clip = sb.DragClip;
                // Resetting DragClip and DragToIndex ends the drag, so the same clip cannot be
                // inserted twice.
                sb.DragClip = null;
                sb.DragToIndex = -1;
                bDrag = true;
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// This method and the five after it forward directly to the mode-specific Provider.
        /// </summary>
        public static void CreateClips(this StoryBoard sb)
        {
            sb.Provider.CreateClips();
        }
        public static void AddVirtualClipsToPlst(this StoryBoard sb)
        {
            sb.Provider.AddVirtualClipsToPlst();
        }
        public static void LoadToPrvCh(this StoryBoard sb)
        {
            sb.Provider.LoadToPrvCh();
        }
        public static void LoadToRemote(this StoryBoard sb, ClipInfo clipInfo, McrChannelType channelParam)
        {
            sb.Provider.LoadToRemote(clipInfo, channelParam);
        }
        public static void LoadItemToPrv(this StoryBoard sb, int index, bool bManual)
        {
            sb.Provider.LoadItemToPrv(index, bManual);
        }
        public static void AddElementsToPlst(this StoryBoard sb)
        {
            sb.Provider.AddElementsToPlst();
        }
        /// <summary>
        /// Resumes creation according to mode. HighLight adds the pending elements to the playlist.
        /// SmartReplay creates the clips first and then adds the virtual clips. Any other mode does
        /// nothing.
        /// </summary>
        public static void ContinueCreating(this StoryBoard sb)
        {
            switch (sb.Mode)
            {
                case ModeType.HighLight:
                    {
                        sb.AddElementsToPlst();
                        break;
                    }
                case ModeType.SmartReplay:
                    {
                        sb.CreateClips();
                        sb.AddVirtualClipsToPlst();
                        break;
                    }
            }
        }
        /// <summary>
        /// Marks the clip with this guid as added to the playlist and announces it. True is
        /// returned whenever the guid is found, even if the destination server is unknown and no
        /// notice is sent. Unlike the overload below, this one does not check whether the clip was
        /// already confirmed, so a repeat call notifies again.
        /// </summary>
        public static bool AddPlayListElement(this StoryBoard sb, String szTag)
        {
            LogWriter.Write(TraceEventType.Information, string.Format("StoryBoard::AddPlayListElement guid:{0}", szTag));

            lock (sb.SyncRoot)
            {
                ClipInfo clip = sb.ClipList.FirstOrDefault(o => o.ClipGuid.Equals(szTag));

                if (clip != null)
                {
                    LogWriter.Write(TraceEventType.Information, "StoryBoard::AddPlayListElement UMID:" + clip.ClipUmid + " TC:" + clip.TcIn + " pos:" + clip.Pos);
                    clip.AddToPL = true;
                    clip.AddToPLSuccess = true;
                    var server = ServerManager.GetServer(clip.DesServerId);
                    if (server != null)
                    {
                        // The single ChannelId byte is decoded as the channel's name.
                        var channelName = EncodingHelper.DefaultEncoding.GetString(new byte[] { clip.ChannelId });
                        // Pos is formatted as a decimal number and the channel name is appended.
                        // For example, Pos 12 with a channel name of B gives 12B.
                        var channelrealPos = string.Format("{0:D}", clip.Pos) + channelName;
                        string strMsg = string.Format(LanguageResourceManager.Instance.LocalizationResource("Resource.StoryBoard.CreateClipSucc", "{0} has been created to {1}/ {2} and added to {3}.", ""), channelrealPos, server.BuildServerName(), server.MachineNetNumber, sb.PlstName);
                        strMsg.SendToNotify(MessageTypes.ClipCreation);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the clip whose ClipUmid equals strUmid, whose 0-based list index equals pos, and
        /// whose TcIn equals strTcIn. In SmartReplay mode any TcIn is accepted. Only the first
        /// confirmation flips the flags, sends the notice and returns true. A clip that was already
        /// confirmed makes the call return false.
        /// </summary>
        public static bool AddPlayListElement(this StoryBoard sb, String strUmid, TimeCode strTcIn, uint pos)
        {
            LogWriter.Write(TraceEventType.Information, String.Concat("StoryBoard::AddPlayListElement UMID:", strUmid, " TC:", strTcIn, " pos:", pos));
            int index = 0;
            lock (sb.SyncRoot)
            {
                foreach (var clip in sb.ClipList)
                {
                    if (strUmid.Equals(clip.ClipUmid)
                        && (strTcIn.Equals(clip.TcInTimeCode) || sb.Mode == ModeType.SmartReplay)
                        && pos == index)
                    {
                        if (!clip.AddToPLSuccess)
                        {
                            LogWriter.Write(TraceEventType.Information, String.Concat("StoryBoard::AddPlayListElement success:", strUmid, " item:", index));
                            clip.AddToPL = true;
                            clip.AddToPLSuccess = true;
                            var server = ServerManager.GetServer(clip.DesServerId);
                            if (server != null)
                            {
                                var channelName = EncodingHelper.DefaultEncoding.GetString(new byte[] { clip.ChannelId });
                                var channelrealPos = string.Format("{0:D}", clip.Pos) + channelName;
                                string strMsg = string.Format(LanguageResourceManager.Instance.LocalizationResource("Resource.StoryBoard.CreateClipSucc", "{0} has been created to {1}/ {2} and added to {3}.", ""), channelrealPos, server.BuildServerName(), server.MachineNetNumber, sb.PlstName);
                                strMsg.SendToNotify(MessageTypes.ClipCreation);
                            }
                            return true;
                        }
                    }
                    index++;
                }
            }
            return false;
        }

        public static void LALPreloadPlaylist(this StoryBoard sb, bool manualLoad = false)
        {
            // This forwarder and the next one pass playlist preloading to the Provider.
            sb.Provider.LalPreloadPlaylist(manualLoad);
        }
        public static void LALPreloadPlaylistElement(this StoryBoard sb, int index)
        {
            sb.Provider.LalPreloadPlaylistElement(index);
        }

        public static void SetStoryBoardMode(this StoryBoard sb, ModeType currentMode)
        {
            // Mode has to be set before the Provider is regenerated, because GenerateNamePrivoder
            // reads sb.Mode.
            sb.Mode = currentMode;
            sb.GenerateNamePrivoder();
        }
        /// <summary>
        /// Creates a new Provider instance on every call. StandAlone mode and any mode not listed
        /// here both get the stand-alone provider.
        /// </summary>
        public static void GenerateNamePrivoder(this StoryBoard sb)
        {
            switch (sb.Mode)
            {
                case ModeType.HighLight:
                    {
                        sb.Provider = new HightLightStoryBoardProvider(sb);
                        break;
                    }
                case ModeType.InstantReplay:
                    {
                        sb.Provider = new ReplayStoryBoardProvider(sb);
                        break;
                    }
                case ModeType.SmartReplay:
                    {
                        sb.Provider = new SyncReplayStoryBoardProvider(sb);
                        break;
                    }
                case ModeType.StandAlone:
                    {
                        sb.Provider = new StandAloneStoryBoardProvider(sb);
                        break;
                    }    
                default:
                    {
                        sb.Provider = new StandAloneStoryBoardProvider(sb);
                        break;
                    }
            }
        }
        #region Time out
        /// <summary>
        /// Treats a timer expiry as a failure of the head clip in WaitToQueue. Dequeuing it also
        /// stops the timer and resets the retry count. CreateClips is then called so work goes on
        /// with the next clip, and the user is notified. If the queue is empty, the clip id in the
        /// message stays empty.
        /// </summary>
        private static void DelayTimerElapsed(this StoryBoard sb, object sender, ElapsedEventArgs e)
        {
            // Timeout we think this clip failed to add to playlist.
            // Remove the clip from the wait queue and update the first index.
            string strClipId = string.Empty;
            var clipInfo = sb.DequeueClip("TimeOut");
            if (clipInfo != null)
            {
                // The clip is identified in the message as LSMID/DesServerId.
                strClipId = string.Format("{0}/{1}", clipInfo.LSMID, clipInfo.DesServerId);
            }

            var strMsg = string.Format("Clip {0} create failed.", strClipId);
            // The _timerType stored by StartDelayTimer decides whether the message reports a
            // creation failure or a failure to add to a playlist.
            if (sb._timerType == TimerType.AddToPlayList)
            {
                strMsg = string.Format("Clip {0} add to playlist {1} failed.", strClipId, sb.PlstName);
            }

            // UpdateClip the clip status.
            sb.CreateClips();
            // Tell the user this clip failed.
            strMsg.SendToNotify(MessageTypes.ErrorMessage, NotifyFlags.Lalog);
            LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::DelayTimerElapsed Storyboard:{0}, Elapsed:{1}, TimeOut:{2}", sb.StoryBoardGuid, sb._timerType, strMsg));
        }
        /// <summary>
        /// Calling Stop before Start restarts the interval from zero when the timer is already
        /// running. guid and lsmid are used only in the log.
        /// </summary>
        public static void StartDelayTimer(this StoryBoard sb, TimerType type, string guid, string lsmid)
        {
            // Switch over type.
            sb._timerType = type;
            sb.delayTimer.Stop();
            LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::StartDelayTimer Storyboard:{0}, Type:{1}, GUID:{2}, LSMID:{3}", sb.StoryBoardGuid, type, guid, lsmid));
            sb.delayTimer.Start();
        }
        public static void StopDelayTimer(this StoryBoard sb)
        {
            // Has an effect only in HighLight mode with an existing timer; in every other mode it
            // does nothing.
            if (ModeType.HighLight == sb.Mode && sb.delayTimer != null)
            {
                LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::StopDelayTimer Storyboard:{0}, TimerType:{1}", sb.StoryBoardGuid, sb._timerType));
                sb.delayTimer.Stop();
            }
        }
        #endregion
        #region Hightlight normal operation
        /// <summary>
        /// Get the next item to be created.
        /// </summary>
        /// <returns></returns>
        public static ClipInfo PeekNextClip(this StoryBoard sb)
        {
            // Returns null instead of peeking when the queue is empty. The head stays in the
            // queue.
            if (sb.WaitToQueue.Count > 0)
            {
                return sb.WaitToQueue.Peek();
            }
            return null;
        }

        /// <summary>
        /// Dequeue the next item.
        /// </summary>
        /// <returns></returns>
        public static ClipInfo DequeueClip(this StoryBoard sb, string msg = "")
        {
            // The timer is stopped even when the queue is empty. The retry count is reset to
            // MaxTryTimes only when a clip is actually removed.
            sb.StopDelayTimer();
            if (sb.WaitToQueue.Count > 0)
            {
                sb.CurtTryTime = sb.MaxTryTimes;
                var clip = sb.WaitToQueue.Dequeue();

                // msg is appended to the log line so each caller's reason, such as Failed or
                // TimeOut, shows up there.
                LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::Dequeue Clip:{0}, Storyboard:{2}, clip.Umid:{1}, clipLSMID:{4}, Server:{5}, TimerType:{3} " + msg, clip.ClipGuid, clip.ClipUmid, sb.StoryBoardGuid, sb._timerType, clip.LSMID, clip.DesServerId));
                return clip;
            }
            return null;
        }

        /// <summary>
        /// Clear the next queue.
        /// </summary>
        public static void ClearWaitToQueue(this StoryBoard sb)
        {
            // Retries are reset and the timer is stopped before the queue is cleared. Both steps
            // happen even when WaitToQueue is null.
            sb.CurtTryTime = sb.MaxTryTimes;
            sb.StopDelayTimer();
            if (sb.WaitToQueue != null)
            {
                sb.WaitToQueue.Clear();
                LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::ClearWaitToQueue, Storyboard:{0}", sb.StoryBoardGuid));
            }

        }
        /// <summary>
        /// Get the next queue count.
        /// </summary>
        /// <returns></returns>
        public static int GetWaitQueueCount(this StoryBoard sb)
        {
            return sb.WaitToQueue.Count;
        }

        /// <summary>
        /// Request once again.
        /// </summary>
        /// <param name="clipUmid"></param>
        /// <returns></returns>
        public static bool ReTry(this StoryBoard sb, string clipUmid)
        {
            LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::Retry Storyboard:{0}, ClipUmid:{1}", sb.StoryBoardGuid, clipUmid));
            if (sb.CurtTryTime == 0)
            {
                return false;
            }
            var nextClip = sb.PeekNextClip();
            if (nextClip != null && nextClip.AddToPL && !nextClip.AddToPLSuccess
                && nextClip.ClipUmid == clipUmid)
            {
                // Not yet add to playlist, request again.
                nextClip.AddToPL = false;
                // Clearing AddToPL puts the clip back into its not-yet-requested state before the
                // count drops and ContinueCreating runs again.
                sb.CurtTryTime--;
                sb.ContinueCreating();
                LogWriter.Write(TraceEventType.Information, string.Format("Storyboard::Retry Storyboard:{0}, ClipUmid[{1}], ClipLSMID:{2}, ClipGuid:{3}", sb.StoryBoardGuid, nextClip.ClipUmid, nextClip.LSMID, nextClip.ClipGuid));
                return true;
            }
            return false;
        }
        #endregion
        public static void ClearAllSelectStatus(this StoryBoard storyBoard)
        {
            // Selection is cleared only on the current storyboard, and only when no highlight
            // clips are still waiting to be created.
            if (storyBoard.GetWaitQueueCount() == 0 && storyBoard == StoryBoardDataBase.CurrentStoryBoard)
            {
                storyBoard.ClearSelection();
            }
        }
    }
}
