/*
 * Abstract base for providers that turn clip and playlist operations on one StoryBoard into
 * LinXManager server calls and messenger messages. Subclasses supply the mode-specific steps such
 * as adding, creating, preloading, loading and validating. The base holds shared helpers for local
 * removal, drag-move, archive toggling, playlist resync, renaming and timeline marker refresh.
 * Results reach the model through the static PrivoderToModelEvent, which is shared by all provider
 * instances; receivers tell them apart by sender or by the StoryBoard in the args. Move and its
 * timer keep their drag state on the StoryBoard itself, not in the provider.
 */
using Lib.Common.Time;
using Lib.LinXApi;
using MCRTimeline.Message;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel.Message;
using ObroRen;
using System;
using System.Diagnostics;
using System.Timers;

namespace MultiCameraReview.Common.StoryBoardModel
{
    public abstract class StoryBoardProviderBase
    {
        /// <summary>
        /// Static, so a single subscription receives events from every provider instance; raised
        /// only through RaisePrivoderToModelEvent.
        /// </summary>
        public static event EventHandler<ProviderToModelEventArgs> PrivoderToModelEvent;

        /// <summary>
        /// Per-provider element limit; the sync-replay provider compares the storyboard Count
        /// against it in ValidateElement.
        /// </summary>
        public abstract int MaxElementCount { get; }

        /// <summary>
        /// The one storyboard this provider acts on; it is set only by the constructor.
        /// </summary>
        protected StoryBoard StoryBoard { get; private set; }

        protected StoryBoardProviderBase(StoryBoard strStoryBoard)
        {
            StoryBoard = strStoryBoard;
        }

        public abstract void AddItem(ClipInfo clip, TimeCode timeCode);

        /// <summary>
        /// Returns whether the new clip is accepted; the sync-replay override returns false, after
        /// notifying the user, when the clip's in point is out of order.
        /// </summary>
        public abstract bool AddItem(ClipInfo clipNew);

        // for manager the add and remove clip before used to load
        public abstract void RemoveItemNotLoad();

        /// <summary>
        /// In the sync-replay override, true means the clip was removed locally at once; false
        /// means the removal was refused or only sent to the server.
        /// </summary>
        public abstract bool RemoveClipOnServer(ClipInfo clip);

        /// <summary>
        /// Flips the archive flag: any positive status becomes 0 and anything else becomes 1. For
        /// example, status 2 gives 0 and status 0 gives 1; the result is then cast to
        /// LAL_ARCHIVE_STATUS.
        /// </summary>
        protected void DefaultToggleClipArchiveStatus(ClipInfo clip)
        {
            int newStatus = (int)clip.ArchiveStatus > 0 ? 0 : 1;
            LinXManager.Instance.SetArchiveStatus(clip, (LAL_ARCHIVE_STATUS)newStatus);
        }

        /// <summary>
        /// Removes the clip from the local list under CreatePlstLock, then raises
        /// ClipRemovedEventArgs outside the lock so handlers never run while it is held. It returns
        /// true in every case, even when the clip was not found.
        /// </summary>
        public virtual bool RemoveClipOnLoacal(ClipInfo clip)
        {
            LogWriter.Write(TraceEventType.Information, string.Format(
                "StoryBoardProviderBase::RemoveClipOnLoacal:[{0}]", clip.ClipGuid));

            // Captured before removal, so the event reports the position the clip had; Move treats
            // -1 from GetClipPosition as not found.
            int index;
            bool isClipPgm1 = false; // where this is a now PGM 1 event that needs updating
            lock (StoryBoard.CreatePlstLock)
            {
                index = StoryBoard.GetClipPosition(clip);

                // Removing the first clip changes which clip is first, and RefreshMarker reads the
                // first clip's in point, so the marker must be refreshed below.
                if (index == 0)
                {
                    isClipPgm1 = true;
                }

                // The anchor clip is kept in the list and only AnchorGuid is cleared. With a null
                // or empty AnchorGuid, every clip takes the normal RemoveClip path.
                if (string.IsNullOrEmpty(StoryBoard.AnchorGuid) || !clip.ClipGuid.Equals(StoryBoard.AnchorGuid))
                {
                    StoryBoard.RemoveClip(clip);
                }
                else
                {
                    StoryBoard.AnchorGuid = string.Empty;
                }

                // This check runs after RemoveClip, so a list that is now empty makes the timeline
                // delete its playlist entry.
                if (StoryBoard.ClipList.Count == 0)
                {
                    MessageSender.SendMessage(new TimeLineDeletePlayListerMessage(this.StoryBoard.StoryBoardGuid));
                }

                // Runs after the empty-list check; RefreshMarker sends nothing when the list is
                // empty.
                if (isClipPgm1)
                {
                    RefreshMarker();
                }
            }

            RaisePrivoderToModelEvent(new ClipRemovedEventArgs(StoryBoard, clip, index));
            return true;
        }

        public void AddElementToPlaylist(ClipInfo clip, int pos)
        {
            LinXManager.Instance.LalAddElementToPlaylist(this.StoryBoard, clip, pos);
        }

        /// <summary>
        /// Sends only the server-side removal, addressed by the storyboard's server id and Umid
        /// plus the clip's index and guid; the local list is left unchanged.
        /// </summary>
        protected void RemoveElementInPlaylist(int clipIndex, string clipGuid)
        {
            LinXManager.Instance.LalRemoveElementInPlaylist(
                this.StoryBoard.Serverid, this.StoryBoard.Umid, clipIndex, clipGuid);
        }

        /// <summary>
        /// The sync-replay status refresh calls this for clips reported on an odd channel index,
        /// and SetClipOnPgm for even ones.
        /// </summary>
        public void SetClipOnPrv(ClipInfo clip)
        {
            this.StoryBoard.SetLoadedClipOnPrv(clip);
        }

        public void SetClipOnPgm(ClipInfo clip)
        {
            this.StoryBoard.SetLoadedClipOnPgm(clip);
        }

        protected void LalPreloadClipLsmtPrv(ClipInfo clip)
        {
            StoryBoardDataBase.PreloadClipOnPreview(this.StoryBoard, clip);
        }

        protected void LalPreloadClipLsmtPgm(ClipInfo clip)
        {
            StoryBoardDataBase.PreloadClipOnProgram(this.StoryBoard, clip);
        }

        /// <summary>
        /// Starts a drag reorder: it rejects the move while another drag is pending, when either
        /// clip is missing, or when both indices match. It then records the drag on the StoryBoard
        /// and sends only the removal at the source index. DragToIndex is stored but not sent from
        /// here.
        /// </summary>
        public virtual void Move(ClipInfo clip, ClipInfo dragTo)
        {
            // DragClip stays set until the delay timer fires, so only one move per storyboard can
            // run within that window.
            if (this.StoryBoard.DragClip != null)
            {
                LogWriter.Write(TraceEventType.Information,
                    "StoryBoardProviderBase::Move item return a drag action is in processing!");
                return;
            }

            MessageSender.SendMessage(new CloseGrowingClipMessage());

            int fromIndex = this.StoryBoard.GetClipPosition(clip);
            int toIndex = this.StoryBoard.GetClipPosition(dragTo);
            // For example, dragging the clip at index 2 onto itself gives 2 == 2 and returns
            // without touching the server.
            if (fromIndex == -1 || toIndex == -1 || fromIndex == toIndex)
            {
                LogWriter.Write(TraceEventType.Information,
                    string.Format(
                        "StoryBoardProviderBase::Move item[{0}] PL {1} From[{2}] TO [{3}] return index not right!.",
                    clip.ClipGuid, this.StoryBoard.PlstName, fromIndex, toIndex));
                return;
            }

            // The timer and its handler are created once per StoryBoard, so later moves do not
            // attach the handler again.
            if (this.StoryBoard.DragDelayTimer == null)
            {
                // 2000 ms means a new Move on this storyboard is refused for two seconds after
                // each accepted one.
                this.StoryBoard.DragDelayTimer = new Timer(2000);
                this.StoryBoard.DragDelayTimer.Elapsed += DelayTimerElapsed;
            }
            this.StoryBoard.DragDelayTimer.Start();

            // The drag fields are filled before the server removal below, so they already hold the
            // move while that call is running.
            this.StoryBoard.DragClip = clip;
            this.StoryBoard.DragFromIndex = fromIndex;
            this.StoryBoard.DragToIndex = toIndex;

            LogWriter.Write(TraceEventType.Information,
                string.Format("StoryBoardProviderBase::Move item[{0}] PL {1} From[{2}] TO [{3}].",
                    clip.ClipGuid, this.StoryBoard.PlstName, fromIndex, toIndex));

            RemoveElementInPlaylist(this.StoryBoard.DragFromIndex, clip.ClipGuid);
        }

        /// <summary>
        /// Stops the timer, which would otherwise fire again every two seconds, and resets the drag
        /// fields to null and -1 so Move is accepted again.
        /// </summary>
        private void DelayTimerElapsed(object sender, ElapsedEventArgs e)
        {
            this.StoryBoard.DragDelayTimer.Stop();

            this.StoryBoard.DragClip = null;
            this.StoryBoard.DragFromIndex = -1;
            this.StoryBoard.DragToIndex = -1;
        }

        /// <summary>
        /// Copies the first two channel details reported for the server into the caller's array.
        /// The array must hold at least two slots, and the server must return at least two
        /// channels. Returns false and leaves the array untouched when no details come back.
        /// </summary>
        protected bool GetChannelArray(ref LAL_CHANNEL_DETAIL[] tmpArray, uint serverId)
        {
            LAL_CHANNEL_DETAIL[] channels = ServerManager.GetChannelDetails(serverId);
            if (channels == null)
            {
                LogWriter.Write(TraceEventType.Information,
                    "ReplayStoryBoardProvider::RefreshChStatusRePlay GetChannelDetail serverId:{0} Failed!",
                    serverId);
                return false;
            }

            tmpArray[0] = channels[0];
            tmpArray[1] = channels[1];

            return true;
        }

        /// <summary>
        /// Same copy as GetChannelArray but from the playlist channel list; the sync-replay status
        /// refresh passes a fresh two-slot array.
        /// </summary>
        protected bool GetChannelPlstArray(ref LAL_CHANNEL_DETAIL[] tmpArray, uint serverId)
        {
            LAL_CHANNEL_DETAIL[] channels = ServerManager.GetChannelPlstArray(serverId);
            if (channels == null)
            {
                LogWriter.Write(TraceEventType.Information,
                    "ReplayStoryBoardProvider::RefreshChStatuSmartRePlay GetChannelDetail serverId:{0} Failed!",
                    serverId);
                return false;
            }

            tmpArray[0] = channels[0];
            tmpArray[1] = channels[1];

            return true;
        }

        public abstract void ToggleClipArchiveStatus(ClipInfo clip);

        public abstract void RefreshChStatus(uint serverId, ChannelTakeStatus status);

        public abstract void CreateClips();

        public abstract void AddVirtualClipsToPlst();

        public virtual void SyncPlayList()
        {
            DefaultSyncPlayList();
        }

        /// <summary>
        /// Wraps the server resync in busy messages. The finally block always sends busy false,
        /// even when the resync throws; the exception is only logged and not rethrown.
        /// </summary>
        protected void DefaultSyncPlayList()
        {
            try
            {
                // block for data exchange
                MessageSender.SendMessage(new ApplicationIsBusyMessage(true));

                LinXManager.Instance.LalReSynSpecialPlaylist(StoryBoard);
                LogWriter.Write(TraceEventType.Information,
                    string.Format("StoryBoardProviderBase::DefaultSyncPlaylist Storyboard:{0}, Umid:{1}.",
                    this.StoryBoard.StoryBoardGuid, this.StoryBoard.Umid));
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Information,
                    string.Format("StoryBoardProviderBase::DefaultSyncPlaylist Storyboard:{0}, Umid:{1}. Exception :{2}",
                        this.StoryBoard.StoryBoardGuid, this.StoryBoard.Umid, ex.Message));
            }
            finally
            {
                // block for data exchange
                MessageSender.SendMessage(new ApplicationIsBusyMessage(false));
            }
        }

        public abstract void LalPreloadPlaylist(bool manualLoad = false);

        /// <summary>
        /// The sync-replay override treats index as one-based and preloads the clip at index - 1.
        /// </summary>
        public abstract void LalPreloadPlaylistElement(int index);

        /// <summary>
        /// AREA and PLAYLIST storyboards rename through the server playlist header. Every other
        /// mode renames only the local PlstName and then resends the timeline marker.
        /// </summary>
        public void EditPlstName(string newName)
        {
            if (StoryBoard.Mode == ModeType.AREA || StoryBoard.Mode == ModeType.PLAYLIST)
            {
                LinXManager.Instance.LalEditPlaylistHeader(this.StoryBoard, newName);
            }
            else
            {
                StoryBoard.PlstName = newName;
                this.RefreshMarker();
            }
        }

        /// <summary>
        /// Sends the UI name, the first clip's in time code, the guid and the mode to the timeline.
        /// With no clips it sends nothing.
        /// </summary>
        public void RefreshMarker()
        {
            if (StoryBoard.ClipList.Count > 0)
            {
                MessageSender.SendMessage(new TimeLineUpdatePlayListTimeCodeMessage(
                    StoryBoard.UiPlstName, StoryBoard.ClipList[0].TcInTimeCode, StoryBoard.StoryBoardGuid, StoryBoard.Mode));
            }
        }

        public abstract void LoadToPrvCh();

        public abstract void LoadToRemote(ClipInfo clipInfo, McrChannelType channelParam);

        public abstract void LoadItemToPrv(int index, bool bManual);

        public abstract void AddElementsToPlst();

        public abstract bool ValidateElement(StoryBoard storyBoard);

        /// <summary>
        /// Reports expand or collapse to the model; the sync-replay override calls this first and
        /// then does its own open-time work.
        /// </summary>
        public virtual void StoryBoardStateChangeed(bool isOpen)
        {
            RaisePrivoderToModelEvent(new StoryBoardExpandEventArgs(StoryBoard, isOpen));
        }

        /// <summary>
        /// The null-conditional call makes raising safe when there are no subscribers.
        /// </summary>
        protected void RaisePrivoderToModelEvent(ProviderToModelEventArgs args)
        {
            PrivoderToModelEvent?.Invoke(this, args);
        }

        /// <summary>
        /// Skips clips that were never added to the server playlist. Otherwise it sends the new in
        /// and out points with flag byte 0 and the clip's DesServerId; the sync-replay edit path
        /// instead passes 0x03 and SourceServerId.
        /// </summary>
        public virtual void EditClip(
                          ClipInfo clip,
                          TimeCode newIn,
                          TimeCode newOut,
                          StoryBoard storyBoard)
        {
            int index = storyBoard.GetClipPosition(clip);
            if (!clip.AddToPLSuccess)
            {
                return;
            }

            LinXManager.Instance.LalEditPlaylistElement(
                storyBoard.Serverid,
                storyBoard.Umid,
                clip.DesServerId,
                clip.ClipUmid,
                index,
                newIn,
                newOut,
                (byte)0,
                clip.SuperlsmChannel,
                clip.VideoFxDur,
                clip.VideoFxType);
        }
    }
}
