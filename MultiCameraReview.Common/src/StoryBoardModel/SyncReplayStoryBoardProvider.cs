/*
 * Provider for sync-replay storyboards. Clips are growing recordings taken in order, and each open
 * clip is closed at the next clip's in point. CreateClips starts growing clips and stops those
 * that have gained an out point. AddVirtualClipsToPlst creates the server playlist, then pushes
 * one new or edited clip per call, and may preload the playlist to program. RefreshChStatus maps
 * server channel status back onto clips as program or preview. Several provider operations do
 * nothing in this mode. _growingClips links CreateClips calls, so each growing clip is stopped
 * only once.
 */
using Lib.Base;
using Lib.Common.Time;
using Lib.LinXApi;
using MCRTimeline.Message;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel.Message;
using ObroRen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using CoreStringToNotifyExtension = MultiCameraReview.Core.Core.StringToNotifyExtension;

namespace MultiCameraReview.Common.StoryBoardModel
{
    public class SyncReplayStoryBoardProvider : StoryBoardProviderBase
    {
        /// <summary>
        /// Clips for which LalCreateGrowingClip succeeded. An entry is removed when its stop is
        /// issued, which keeps repeated CreateClips calls from stopping the same clip twice.
        /// </summary>
        private List<ClipInfo> _growingClips = new List<ClipInfo>(2);

        public SyncReplayStoryBoardProvider(StoryBoard strStoryBoard)
          : base(strStoryBoard)
        {
        }

        public override int MaxElementCount
        {
            get { return StoryBoardConstants.SyncReplayMaxElements; }
        }

        public override void AddItem(ClipInfo clip, TimeCode strTc)
        {
        }

        /// <summary>
        /// Expects clipNew to be the last item in ClipList already, so the previous clip is at
        /// Count - 2. For example, with A(in 10:00:00:00, no out) followed by B(in 10:00:05:00),
        /// A's out becomes 10:00:05:00. If B's in were 09:59:00:00, which is not after A's in, the
        /// user is notified and false is returned. The opacity change is applied even on rejection.
        /// </summary>
        public override bool AddItem(ClipInfo clipNew)
        {
            clipNew.KeyFrameOpacity = 0.2;

            if (this.StoryBoard.ClipList.Count > 1)
            {
                ClipInfo previousClip = this.StoryBoard.ClipList[this.StoryBoard.ClipList.Count - 2];
                // The ordering rule applies only while the previous clip is still open; a closed
                // previous clip accepts any in point.
                if (previousClip.TcOut == string.Empty && clipNew.TcInTimeCode <= previousClip.TcInTimeCode)
                {
                    StringToNotifyExtension.SendToNotify(
                        LanguageResourceManager.Instance.LocalizationResource(
                            "Resource.StoryBoard.Exception.TimeCodeError",
                            "This camera has to be added after the previous one."),
                        MessageTypes.TYPE_INFORMATION,
                        NotifyFlags.STATUS_BAR_NOTIFY);
                    return false;
                }

                // if the previous event is not "stopped yet", then we have to insert the out point of this clip
                if (previousClip.TcOut == string.Empty)
                {
                    previousClip.TcOutTimeCode = clipNew.TcInTimeCode;
                }
            }

            // A storyboard with fewer than two clips has nothing to check, so the clip is always
            // accepted.
            return true;
        }

        public override void RemoveItemNotLoad()
        {
        }

        /// <summary>
        /// Refuses clips on program. A clip never added to the server playlist is removed locally
        /// and returns true. Otherwise the server removal is sent at the clip's current index and
        /// false is returned; the local list is not touched here.
        /// </summary>
        public override bool RemoveClipOnServer(ClipInfo clip)
        {
            // clip is last real event
            if (clip.IsPgm1)
            {
                LogWriter.Write(TraceEventType.Warning,
                    "StoryBoardSyncReplayModel::RemoveClipOnServer cannot delete clip loaded on pgm clip.ClipGuid:{0}",
                    clip.ClipGuid);
                return false;
            }

            LogWriter.Write(TraceEventType.Information,
                "StoryBoardSyncReplayModel::RemoveClipOnServer clip.AddToPLSuccess:{0} clip.Brushes:{1} clip.ClipGuid:{2} StoryBoard.ClipPgmGuid:{3}",
                clip.AddToPLSuccess, clip.Brushes, clip.ClipGuid, this.StoryBoard.ClipPgm);
            if (!clip.AddToPLSuccess)
            {
                return this.RemoveClipOnLoacal(clip); // remove from Storyboard
            }

            int index = this.StoryBoard.GetClipPosition(clip);
            LinXManager.Instance.LalRemoveElementInPlaylist(
                this.StoryBoard.Serverid, this.StoryBoard.Umid, index, clip.ClipGuid);

            // if just add to the playlist, does not stop, edit out
            if (clip.TcOut.IsNullOrEmpty() && clip.Created && clip.CreatedSuccess && !clip.Edit)
            {
                MessageSender.SendMessage(new MarkMessage(default(TimeCode), PositionType.None));
                // For example, an in point of 10:00:00:00 gives an out point of 10:00:00:02.
                clip.TcOutTimeCode = clip.TcInTimeCode.AddFrames(2);
                LinXManager.Instance.LalStopClipCreation(ref clip);
            }

            return false;
        }

        public override void ToggleClipArchiveStatus(ClipInfo clip)
        {
            base.DefaultToggleClipArchiveStatus(clip);
        }

        public override void RefreshChStatus(uint serverId, ChannelTakeStatus status)
        {
            this.RefreshChStatusSyncRePlay(serverId, status);
        }

        /// <summary>
        /// Walks the clips in order under SyncRoot. A clip not yet created gets a growing clip
        /// started, and the walk stops at the first failure. A created, unedited clip that now has
        /// an out point is stopped, if this provider started it. On failure the failing clip is
        /// removed from the storyboard. The notice and ClipCreationFailedMessage are sent only when
        /// its source server is known.
        /// </summary>
        public override void CreateClips()
        {
            ClipInfo failedClip = null;
            lock (this.StoryBoard.SyncRoot)
            {
                bool creationFailed = false;
                foreach (ClipInfo clip in this.StoryBoard.ClipList)
                {
                    // failedClip holds the current clip on every pass. So after a break it names
                    // the clip that failed, and the else branch uses it as the current clip.
                    failedClip = clip;
                    if (!clip.Created && !clip.CreatedSuccess)
                    {
                        LogWriter.Write(TraceEventType.Information,
                            string.Format("StoryBoard::CreateClips Create growing clip - Server name : {0} - Channel name : {1}",
                            clip.SourceServerName, clip.ChannelName));
                        failedClip = clip;
                        // Passed by ref, so the instance added to _growingClips is whatever the
                        // call leaves in failedClip.
                        if (!LinXManager.Instance.LalCreateGrowingClip(ref failedClip))
                        {
                            creationFailed = true;
                            break;
                        }
                        _growingClips.Add(failedClip);
                    }
                    else if (!clip.TcOut.IsNullOrEmpty() && clip.Created && clip.CreatedSuccess && !clip.Edit)
                    {
                        // Remove returns true only while the clip is still tracked. A second pass
                        // over the same clip, or a clip this provider never started, does not stop
                        // it again.
                        if (_growingClips.Remove(failedClip))
                        {
                            LogWriter.Write(TraceEventType.Information,
                                string.Format("StoryBoard::CreateClips Stop growing clip - Server name : {0} - Channel name : {1}",
                                clip.SourceServerName, clip.ChannelName));
                            if (!LinXManager.Instance.LalStopClipCreation(ref failedClip))
                            {
                                LogWriter.Write(TraceEventType.Warning,
                                    string.Format("StoryBoard::CreateClips Stop growing failed - Server name : {0} - Channel name : {1}",
                                        clip.SourceServerName, clip.ChannelName));
                            }
                        }
                    }
                }

                // Clips after the failing one were not visited on this pass, because the loop
                // broke at the failure.
                if (creationFailed)
                {
                    this.StoryBoard.RemoveItem(failedClip.ClipGuid, true, "");
                    Server srv = ServerManager.GetServer(failedClip.SourceServerId);
                    if (srv != null)
                    {
                        StringToNotifyExtension.SendToNotify(
                            string.Format(
                                LanguageResourceManager.Instance.LocalizationResource(
"Resource.StoryBoard.NoSpaceWarningMsg", "The clip  has not been created, there is no more space to store it on the {0} server."), srv.BuildServerName()),
                            MessageTypes.TYPE_INFORMATION,
                            NotifyFlags.STATUS_BAR_NOTIFY | NotifyFlags.POPUP_NOTIFY);

                        MessageSender.SendMessage(new ClipCreationFailedMessage(this.StoryBoard));
                    }
                }
            }
        }

        /// <summary>
        /// When the playlist does not exist yet, it is created if there are clips, and the method
        /// returns; elements are pushed on a later call. It also waits while the playlist was not
        /// created successfully. Otherwise it acts on the first clip that needs work and then
        /// breaks, so at most one server element operation happens per call. The preload check at
        /// the end runs either way.
        /// </summary>
        public override void AddVirtualClipsToPlst()
        {
            if (!this.StoryBoard.Created)
            {
                if (this.StoryBoard.Count > 0)
                {
                    LinXManager.Instance.LalCreatePlaylist(this.StoryBoard);
                }

                return;
            }

            if (!this.StoryBoard.CreatedSuccess)
            {
                return;
            }

            lock (this.StoryBoard.SyncRoot)
            {
                int clipPos = 0;
                foreach (ClipInfo cl in this.StoryBoard.ClipList)
                {
                    ClipInfo clip = cl;
                    // A clip whose growing recording exists but was never queued for the playlist
                    // is added at its position.
                    if (cl.Created && cl.CreatedSuccess && !clip.AddToPL && !clip.AddToPLSuccess)
                    {
                        LogWriter.Write(TraceEventType.Information,
                            string.Format("StoryBoard::CreateClips LALEditPlaylist Adding new growing clip to playlist : Server name : {0} - Channel name : {1} - position : {2}",
                                clip.SourceServerName, clip.ChannelName, clipPos));
                        LinXManager.Instance.LalAddElementToPlaylist(this.StoryBoard, clip, clipPos, true);
                        LinXManager.Instance.LalEditClip(clip);
                        break;
                    }
                    else if (clip.Edit &&
                        !clip.EditPlItem &&
                        clip.AddToPLSuccess &&
                        !clip.TcOut.IsNullOrEmpty())
                    {
                        // A TcOut text without a parsed TcOutTimeCode stops the walk for this
                        // call, but the preload check below still runs.
                        if (!clip.TcOutTimeCode.HasValue)
                        {
                            break;
                        }

                        LogWriter.Write(TraceEventType.Information,
                            string.Format("StoryBoard::CreateClips LALEditPlaylist in:{0} out:{1} - Channel name:{2} - Server name: {3} pos:{4}",
                                clip.TcIn, clip.TcOut, clip.ChannelName, clip.SourceServerName, clipPos));

                        LinXManager.Instance.LalEditPlaylistElement(
                            this.StoryBoard.Serverid,
                            this.StoryBoard.Umid,
                            clip.SourceServerId,
                            clip.ClipUmid,
                            clipPos,
                            clip.TcInTimeCode,
                            clip.TcOutTimeCode.Value,
                            (byte)0x03,
                            clip.SuperlsmChannel,
                            clip.VideoFxDur,
                            clip.VideoFxType);

                        clip.EditPlItem = true;

                        LinXManager.Instance.LalEditClip(clip);
                        break;
                    }

                    // Incremented only for skipped clips, so clipPos equals the list index of the
                    // clip being acted on.
                    clipPos++;
                }
            }

            // Runs whether or not an element was pushed above, and also after an early break.
            if (SessionManager.Instance.GetAutomaticLoadToPGM() == LoadToPGM.PGM)
            {
                this.LalPreloadPlaylist();
            }
        }

        /// <summary>
        /// Does nothing for an empty list or when automatic loading is disabled. It warns and stops
        /// when the remote is inactive, after IsExpanded has already been set. Otherwise it
        /// preloads the first clip at its in point, deferred until that clip is in the playlist.
        /// Once IsReload is set, only manualLoad=true preloads again.
        /// </summary>
        public override void LalPreloadPlaylist(bool manualLoad = false)
        {
            if (this.StoryBoard.ClipList.Count == 0)
            {
                return;
            }

            if (SessionManager.Instance.GetAutomaticLoadToPGM() == LoadToPGM.DISABLED)
            {
                return;
            }

            this.StoryBoard.IsExpanded = true;

            if (!ServerManager.IsCurrentRemoteActive())
            {
                CoreStringToNotifyExtension.SendToNotify(
                    string.Format("Preload playlist {0} failed, attached remote is not activated",
                    this.StoryBoard.DesPos), MessageTypes.Warning);
                return;
            }

            ClipInfo firstClip = this.StoryBoard.ClipList[0];
            // The action captures firstClip. It marks the storyboard reloaded and clears the
            // deferred hook, so the preload runs once per hook.
            Action preloadAction = () =>
            {
                LAL_TIMECODE_TYPE timecodeType =
                    ServerManager.GetTimeCodeType(firstClip.SourceServerId, firstClip.ClipUmid);
                LAL_TIMECODE timecode = firstClip.TcInTimeCode.ToLAL_TIMECODE(timecodeType);
                LinXManager.Instance.LalPreloadPlaylist(this.StoryBoard, firstClip, 0, timecode);
                this.StoryBoard.IsReload = true;

                firstClip.AfterAddToPLSuccessAction = null;
            };

            // start preload after elementAdd to Playlist success, Otherwise the TimeCode Jump to Pvw channel
            if (!firstClip.AddToPLSuccess)
            {
                firstClip.AfterAddToPLSuccessAction = preloadAction;
            }
            else if (!this.StoryBoard.IsReload || manualLoad)
            {
                preloadAction();
            }
        }

        /// <summary>
        /// One-based: index 1 preloads the clip at list position 0. A null clip or one not yet in
        /// the playlist ends the call. Unlike LalPreloadPlaylist, it ignores IsReload, but it still
        /// sets it.
        /// </summary>
        public override void LalPreloadPlaylistElement(int index)
        {
            if (SessionManager.Instance.GetAutomaticLoadToPGM() == LoadToPGM.DISABLED)
            {
                return;
            }

            if (!ServerManager.IsCurrentRemoteActive())
            {
                CoreStringToNotifyExtension.SendToNotify(
                    string.Format("Preload playlist {0} failed, attached remote is not activated",
                    this.StoryBoard.DesPos), MessageTypes.Warning);
                return;
            }

            ClipInfo clip = this.StoryBoard.GetClip(index - 1);

            if (clip == null || !clip.AddToPLSuccess)
            {
                return;
            }

            LAL_TIMECODE_TYPE timecodeType =
                ServerManager.GetTimeCodeType(clip.SourceServerId, clip.ClipUmid);
            LAL_TIMECODE timecode = clip.TcInTimeCode.ToLAL_TIMECODE(timecodeType);
            LinXManager.Instance.LalPreloadPlaylist(this.StoryBoard, clip, index - 1, timecode);
            this.StoryBoard.IsReload = true;
        }

        public override void LoadToPrvCh()
        {
        }

        public override void LoadToRemote(ClipInfo clipInfo, McrChannelType channelParam)
        {
            // currently sync replay don't allow,so just ignore this type.
        }

        public override void LoadItemToPrv(int index, bool bManual)
        {
        }

        public override void AddElementsToPlst()
        {
            this.AddVirtualClipsToPlst();
        }

        /// <summary>
        /// Valid only while strictly below the limit: a Count equal to MaxElementCount returns
        /// false.
        /// </summary>
        public override bool ValidateElement(StoryBoard storyBoard)
        {
            return storyBoard.Count < MaxElementCount;
        }

        /// <summary>
        /// Collapsing only raises the base event. Opening also resyncs the playlist once when
        /// flagged, then selects the first clip if there is one.
        /// </summary>
        public override void StoryBoardStateChangeed(bool isOpen)
        {
            base.StoryBoardStateChangeed(isOpen);
            if (!isOpen)
            {
                return;
            }

            if (this.StoryBoard.IsNeedSyncDataBase)
            {
                // The flag is cleared before the sync, so a sync that fails is not retried on the
                // next open.
                this.StoryBoard.IsNeedSyncDataBase = false;
                this.SyncPlayList();
            }

            if (this.StoryBoard.Count > 0)
            {
                this.StoryBoard.SelectClip(0);
            }
        }

        #region RefreshChStatus 

        /// <summary>
        /// Ignores other servers and reads two playlist channel entries. Entries whose Mode_U8 is
        /// not 2, or that equal the default struct, are skipped. An entry for this storyboard's
        /// DesPos marks the clip that matches both its UMID and its list position as program or
        /// preview. When no entry passes the filter, the storyboard is unloaded.
        /// </summary>
        private void RefreshChStatusSyncRePlay(uint serverId, ChannelTakeStatus status)
        {
            // only refresh server with the change event
            if (serverId != this.StoryBoard.Serverid)
            {
                return;
            }

            LAL_CHANNEL_DETAIL[] tmpArray = new LAL_CHANNEL_DETAIL[2];
            if (!this.GetChannelPlstArray(ref tmpArray, serverId))
            {
                return;
            }

            LAL_CHANNEL_DETAIL emptyStr = default(LAL_CHANNEL_DETAIL);
            // Becomes false as soon as any entry passes the filter, even one for another playlist,
            // and then nothing is unloaded.
            bool clearUM = true;
            foreach (LAL_CHANNEL_DETAIL channelStatus in tmpArray)
            {
                if (channelStatus.Mode_U8 != 2 || channelStatus.Equals(emptyStr))
                {
                    continue;
                }

                clearUM = false;
                string umid = EncodingHelper.DefaultEncoding.GetString(channelStatus.clipUMID).TrimEndZero();
                string lsmid = EncodingHelper.DefaultEncoding.GetString(channelStatus.playlistLSMID).TrimEndZero();
                int index = 0;

                uint plstPos = (uint)StringHelper.GetPlstPosFromLsmid(lsmid);
                if (umid != string.Empty && this.StoryBoard.DesPos == plstPos)
                {
                    string clipUmid = EncodingHelper.DefaultEncoding.GetString(channelStatus.clipUMID, 0,
                                                                 StringHelper.GetOverIndex(
                                                                     channelStatus.clipUMID));

                    lock (this.StoryBoard.SyncRoot)
                    {
                        foreach (ClipInfo item in this.StoryBoard.ClipList)
                        {
                            // Matching on both UMID and position tells apart two clips that share
                            // a UMID at different positions.
                            if (item.ClipUmid.Equals(clipUmid) && index == channelStatus.Position_U16)
                            {
                                // Channel index 0 or 2 marks the clip as program; index 1 marks it
                                // as preview.
                                if (channelStatus.index % 2 == 0)
                                {
                                    SetClipOnPgm(item);
                                }
                                else
                                {
                                    SetClipOnPrv(item);
                                }
                            }
                            index++;
                        }
                    }
                }
            }

            if (clearUM)
            {
                ClearStoryBoardPgmPrvGuid();
            }
        }

        /// <summary>
        /// Clears program and preview by unloading the whole storyboard through StoryBoardDataBase.
        /// </summary>
        protected void ClearStoryBoardPgmPrvGuid()
        {
            StoryBoardDataBase.UnloadStoryBoard(this.StoryBoard);
        }

        #endregion
    }
}
