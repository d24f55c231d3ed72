/*
 * Defines one storyboard provider for each of three modes, plus a collection that raises change
 * notices on each subscriber's UI thread, per-mode element limits and event payloads that
 * providers pass to the model. The providers derive from StoryBoardProviderBase and override
 * largely the same hooks in different ways. The HightLight provider builds a server playlist one
 * step per call (create playlist, create clip, add element) under the storyboard's CreatePlstLock.
 * The Replay provider loads clips to preview and program channels and moves them along on a take.
 * The stand-alone provider toggles archive status and syncs once when opened. All of them keep
 * their working state on the shared StoryBoard object, not in fields of their own.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows.Threading;
using Lib.Base;
using Lib.Common.Time;
using MultiCameraReview.DataModel;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Common.StoryBoardModel
{
    /// <summary>
    /// Observable collection whose change notice is delivered to each handler separately, so a
    /// handler owned by a UI object on another thread is run on that object's dispatcher.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {

        /// <summary>
        /// Overriding the event makes subscriptions land in this class's own backing field, which
        /// OnCollectionChanged reads below.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Blocks reentrancy while handlers run, so a handler cannot change the collection in
            // the middle of a notification.
            using (this.BlockReentrancy())
            {
                NotifyCollectionChangedEventHandler eventHandler = this.CollectionChanged;
                if (eventHandler == null)
                    return;
                // Walks the invocation list instead of raising the multicast delegate at once,
                // because each handler may belong to a different dispatcher.
                foreach (NotifyCollectionChangedEventHandler handler in eventHandler.GetInvocationList())
                {
                    var dispatcherObject = handler.Target as DispatcherObject;
                    // A handler whose target is a DispatcherObject without thread access is
                    // marshalled through Dispatcher.Invoke, which is synchronous, so the sender
                    // waits until that handler has finished. Every other handler, including static
                    // ones with no target, is called directly on the current thread.
                    if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                        dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, new object[1]
            {
              e
            });
                    else
                        handler((object)this, e);
                }
            }
        }
    }

    /// <summary>
    /// Element limits read by each provider's MaxElementCount. Only the HightLight provider
    /// compares the storyboard count against its limit; the Replay and stand-alone ValidateElement
    /// return true without reading theirs.
    /// </summary>
    public class StoryBoardConstants
    {
        public static int HightLightMaxElements = 999;
        public static int ReplayMaxElements = -1;
        public static int SyncReplayMaxElements = 999;
        public static int StandAloneMaxElements = -1;
    }

    public class ProviderToModelEventArgs : EventArgs
    {

    }

    /// <summary>
    /// Describes a clip removed from a storyboard, together with the index the clip held before
    /// removal. Properties are set only in the constructor.
    /// </summary>
    public class ClipRemovedEventArgs : ProviderToModelEventArgs
    {
        public ClipRemovedEventArgs(StoryBoard storyBoard, ClipInfo clip, int originalIndex)
        {
            this.StoryBoard = storyBoard;
            this.Clip = clip;
            this.OriginalIndex = originalIndex;
        }

        public StoryBoard StoryBoard
        {
            get;
            private set;
        }

        public ClipInfo Clip
        {
            get;
            private set;
        }

        public int OriginalIndex
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Tells the model whether a storyboard should be shown expanded; StandAloneStoryBoardProvider
    /// raises it with true when the board is opened.
    /// </summary>
    public class StoryBoardExpandEventArgs : ProviderToModelEventArgs
    {
        public StoryBoard StoryBoard
        {
            get;
            private set;
        }

        public bool IsExpanded
        {
            get;
            private set;
        }

        public StoryBoardExpandEventArgs(StoryBoard storyboard, bool isExpanded)
        {
            this.StoryBoard = storyboard;
            this.IsExpanded = isExpanded;
        }
    }

    /// <summary>
    /// Provider that mirrors the storyboard as a server playlist. Clips queue locally and are
    /// pushed to the server one step per call under CreatePlstLock, with delay timers started after
    /// each request.
    /// </summary>
    public class HightLightStoryBoardProvider : StoryBoardProviderBase
    {
        public HightLightStoryBoardProvider(StoryBoard strStoryBoard)
            : base(strStoryBoard)
        {
        }

        /// <summary>
        /// Only records the time code as the storyboard's last out point; the clip argument is not
        /// used.
        /// </summary>
        public override void AddItem(ClipInfo clip, TimeCode timeCode)
        {
            StoryBoard.SetLastTcOut(timeCode);
        }

        public override bool AddItem(ClipInfo clipNew)
        {
            return true;
        }

        public override void RemoveItemNotLoad()
        {
        }

        /// <summary>
        /// A clip already added to the server playlist and not loaded is removed on the server,
        /// addressed by its current position and guid, and false is returned because nothing is
        /// removed locally here. Any other clip is removed only locally, and the method returns
        /// true.
        /// </summary>
        public override bool RemoveClipOnServer(ClipInfo clip)
        {
            if (clip.AddToPLSuccess && !clip.IsLoaded())
            {
                var index = StoryBoard.GetClipPosition(clip);
                LinXManager.Instance.LalRemoveElementInPlaylist(StoryBoard.Serverid, StoryBoard.Umid, index, clip.ClipGuid);
                return false;
            }
            RemoveClipOnLoacal(clip);    
            return true;
        }

        public override void RefreshChStatus(uint serverId, ChannelTakeStatus status)
        {
        }

        /// <summary>
        /// Creates the next queued clip on the server. The lock is shared with AddElementsToPlst,
        /// so the two never interleave their queue handling.
        /// </summary>
        public override void CreateClips()
        {
            lock (StoryBoard.CreatePlstLock)
            {
                // At or above the limit the whole wait queue is dropped, not just the next clip.
                // For example, with 999 elements nothing queued is ever created.
                if (!ValidateElement(StoryBoard))
                {
                    LogWriter.Write(TraceEventType.Error, LanguageResourceManager.Instance.LimitElementMessage);
                    LanguageResourceManager.Instance.LimitElementMessage.SendToNotify(MessageTypes.Warning, NotifyFlags.BringIfFormer);
                    StoryBoard.ClearWaitToQueue();
                    return;
                }

                var nextClip = StoryBoard.PeekNextClip();
                if (nextClip == null)
                {
                    LogWriter.Write(TraceEventType.Information,string.Format("StoryBoard::CreateClips The PL {0} WaitToQueue is empty, exit CreateClips.", StoryBoard.PlstName));
                    return;
                }
                LogWriter.Write(TraceEventType.Information,
                    string.Format("StoryBoard::CreateClips ClipGuid:{0},TcIn:{1},TcOut:{2},Created:{3},CreatedSuccess:{4}.",
                        nextClip.ClipGuid, nextClip.TcIn, nextClip.TcOut, nextClip.Created, nextClip.CreatedSuccess));
                // Only a clip that has an out point and has not yet been sent for creation is
                // created. A clip with no TcOut stays at the head of the queue and is left for a
                // later call.
                if (!string.IsNullOrEmpty(nextClip.TcOut) && !nextClip.Created && !nextClip.CreatedSuccess)
                {
                    // The create call takes the clip by ref, so the code after it works with
                    // whatever instance the call leaves in nextClip.
                    if (!LinXManager.Instance.LalCreateClip(ref nextClip))
                    {
                        // On failure the clip is dequeued so that it is not retried, and the user
                        // is warned about space only when its source server is known.
                        StoryBoard.DequeueClip("Send LALCreateClip Failed");
                        var server = ServerManager.GetServer(nextClip.SourceServerId);
                        if (server != null)
                        {
                            string.Format(
                                 LanguageResourceManager.Instance.LocalizationResource("Resource.StoryBoard.NoSpaceWarningMsg", 
                                 "The clip  has not been created, there is no more space to store it on the {0} server.",""),
                                  server.BuildServerName()).SendToNotify(
                               MessageTypes.Warning, NotifyFlags.BringIfFormer | NotifyFlags.Popup);

                            LogWriter.Write(TraceEventType.Information,
                                string.Format("StoryBoard::CreateClips failed. No more space on XT. ClipGuid:{0},TcIn:{1},TcOut:{2},Created:{3},CreatedSuccess:{4}.",
                            nextClip.ClipGuid, nextClip.TcIn, nextClip.TcOut, nextClip.Created, nextClip.CreatedSuccess));
                        }

                        if (StoryBoard.GetWaitQueueCount() > 0)
                        {
                            // Recursion re-enters the same lock on this thread, which Monitor
                            // allows. Each failed pass dequeues one clip, so the recursion ends
                            // when the queue empties or a creation request goes through.
                            CreateClips();
                        }
                        return;
                    }
                    // On success the clip stays queued and a CreateClip delay timer keyed by its
                    // guid and LSMID is started.
                    StoryBoard.StartDelayTimer(TimerType.CreateClip, nextClip.ClipGuid, nextClip.LSMID);
                }
            }
        }

        public override void ToggleClipArchiveStatus(ClipInfo clip)
        {
            DefaultToggleClipArchiveStatus(clip);
        }

        public override void AddVirtualClipsToPlst()
        {
        }

        public override void LalPreloadPlaylist(bool manualLoad = false)
        {
        }

        public override void LalPreloadPlaylistElement(int index)
        {
        }

        public override void LoadToPrvCh()
        {
        }

        public override void LoadToRemote(ClipInfo clipInfo, McrChannelType channelParam)
        {
        }

        public override void LoadItemToPrv(int index, bool bManual)
        {
        }

        /// <summary>
        /// Moves the head of the queue one stage further per call: it creates the playlist, creates
        /// the clip, or adds the clip to the playlist. While a stage is pending (the Created flag
        /// set but the matching success flag not yet set) it returns without doing anything.
        /// </summary>
        public override void AddElementsToPlst()
        {
            lock(StoryBoard.CreatePlstLock)
            {
                if (!StoryBoard.Created)
                {
                    LinXManager.Instance.LalCreatePlaylist(this.StoryBoard);
                    return;
                }
                if (!StoryBoard.CreatedSuccess)
                    return;
                var nextClip = StoryBoard.PeekNextClip();
                if (nextClip == null)
                    return;
                if (!nextClip.Created)
                {
                    CreateClips();
                    return;
                }
                if (!nextClip.CreatedSuccess)
                    return;
                if (nextClip.AddToPLSuccess)
                    return;
                // AddToPL set without AddToPLSuccess means an add request is already outstanding,
                // so none is sent a second time.
                if (nextClip.AddToPL)
                    return;

                // InsertElementPos is counted back from the end of the list, and -1 means append.
                // For example, with 5 clips and InsertElementPos 2 the index is 3. With
                // InsertElementPos 7 the result is -2, which the next check turns back into 5, an
                // append.
                var index = nextClip.InsertElementPos == -1 ? StoryBoard.ClipList.Count : StoryBoard.ClipList.Count - nextClip.InsertElementPos;
                LogWriter.Write(TraceEventType.Information, string.Format("StoryBoard::AddElementsToPlst index:{0},AddToPLSuccess:{1},AddToPL:{2},CreatedSuccess:{3}", index, nextClip.AddToPLSuccess, nextClip.AddToPL, nextClip.CreatedSuccess));
                if (index < 0)
                    index = StoryBoard.ClipList.Count;

                // The element is added first and the clip then edited, after which an
                // AddToPlayList delay timer keyed by the clip's guid and LSMID is started.
                LinXManager.Instance.LalAddElementToPlaylist(StoryBoard, nextClip, index, true);
                LinXManager.Instance.LalEditClip(nextClip);
                StoryBoard.StartDelayTimer(TimerType.AddToPlayList, nextClip.ClipGuid, nextClip.LSMID);
            }
        }

        public override bool ValidateElement(StoryBoard storyBoard)
        {
            // The count must stay strictly below the limit: 998 elements pass and 999 fail.
            return storyBoard.Count < MaxElementCount;
        }

        public override int MaxElementCount
        {
            get { return StoryBoardConstants.HightLightMaxElements; }
        }

        /// <summary>
        /// After the base handling, opening a storyboard flagged for sync runs SyncPlayList once.
        /// The flag is cleared before the sync, so later opens do not repeat it.
        /// </summary>
        public override void StoryBoardStateChangeed(bool isOpen)
        {
            base.StoryBoardStateChangeed(isOpen);
            if (isOpen && StoryBoard.IsNeedSyncDataBase)
            {
                StoryBoard.IsNeedSyncDataBase = false;
                SyncPlayList();
            }
        }
    }

    /// <summary>
    /// Provider for replay boards. It never creates playlists on a server; it loads clips straight
    /// to preview or program channels and handles channel takes.
    /// </summary>
    public class ReplayStoryBoardProvider : StoryBoardProviderBase
    {
        public ReplayStoryBoardProvider(StoryBoard strStoryBoard)
            : base(strStoryBoard)
        {
        }

        public override void AddItem(ClipInfo clip, TimeCode strTc)
        {
            StoryBoard.SetLastTcOut(strTc);
        }

        public override bool AddItem(ClipInfo clipNew)
        {
            return true;
        }

        /// <summary>
        /// Runs on the UI thread and holds SyncRoot while it removes every clip that is not loaded.
        /// </summary>
        public override void RemoveItemNotLoad()
        {
            Action removeFunc = () =>
            {
                lock (StoryBoard.SyncRoot)
                {
                    StoryBoard.ClipList.RemoveAll(i => !i.IsLoaded());
                }
            };
            DispatcherHelper.InvokeOnUi(removeFunc);
        }

        public override bool RemoveClipOnServer(ClipInfo clip)
        {
            return RemoveClipOnLoacal(clip);
        }

        public override void RefreshChStatus(uint serverId, ChannelTakeStatus status)
        {
            RefreshChStatusRePlay(serverId, status);
        }

        public override void Move(ClipInfo clip, ClipInfo dragTo)
        {
        }

        public override void CreateClips()
        {
        }

        public override void AddVirtualClipsToPlst()
        {
        }

        public override void LalPreloadPlaylist(bool manualLoad = false)
        {
        }

        public override void LalPreloadPlaylistElement(int index)
        {
        }

        public override void ToggleClipArchiveStatus(ClipInfo clip)
        {
        }

        /// <summary>
        /// Loads a clip to preview only in two cases. After a reload it loads the last clip and
        /// clears IsReload; otherwise it loads when the board has exactly one clip. For example,
        /// three clips and no reload load nothing, and a clip that is already loaded is never
        /// preloaded again.
        /// </summary>
        public override void LoadToPrvCh()
        {
            var count = StoryBoard.ClipList.Count;
            if (count < 1) return;

            ClipInfo clipInfo = null;
            if (StoryBoard.IsReload)
            {
                clipInfo = StoryBoard.GetClip(count - 1);
                StoryBoard.IsReload = false;
            }
            else if (count == 1)
            {
                clipInfo = StoryBoard.GetClip(0);
            }
            if (clipInfo != null && !clipInfo.IsLoaded())
            {
                LalPreloadClipLsmtPrv(clipInfo);
            }
        }

        /// <summary>
        /// PGM loads to program and every other channel type loads to preview; either way the
        /// reload flag is cleared.
        /// </summary>
        public override void LoadToRemote(ClipInfo clipInfo, McrChannelType channelParam)
        {
            if (clipInfo == null) return;
            if (channelParam == McrChannelType.PGM)
            {
                LalPreloadClipLsmtPgm(clipInfo);
            }
            else
            {
                LalPreloadClipLsmtPrv(clipInfo);
            }
            StoryBoard.IsReload = false;
        }

        /// <summary>
        /// The index is 1-based, so index 1 loads the first clip. A clip already on preview or
        /// program is reloaded only on a manual request, and a clip on the first PGM is refused
        /// with a warning.
        /// </summary>
        public override void LoadItemToPrv(int index, bool bManual)
        {
            var clipInfo = StoryBoard.GetClip(index - 1);
            if (clipInfo != null)
            {
                if ((clipInfo != StoryBoard.ClipPrv && clipInfo != StoryBoard.ClipPgm) || bManual)
                {
                    if (clipInfo.IsPgm1)
                    {
                        string.Format("{0}({1}) is already on PGM, can't load it to PRV.", clipInfo.ChannelName, clipInfo.SourceServerId).SendToNotify(MessageTypes.Warning,
                       NotifyFlags.BringIfFormer);
                        return;
                    }
                    LalPreloadClipLsmtPrv(clipInfo);
                }
            }
        }

        public override void AddElementsToPlst()
        {
        }

        public override bool ValidateElement(StoryBoard storyBoard)
        {
            return true;
        }

        public override int MaxElementCount
        {
            get { return StoryBoardConstants.ReplayMaxElements; }
        }

        /// <summary>
        /// Handles a take on the channels. The preview clip moves to program, and preview receives
        /// either the neighbouring clip or the clip that was on program.
        /// </summary>
        private void RefreshChStatusRePlay(uint serverId, ChannelTakeStatus status)
        {
            var curPrvStoryBoard = this.StoryBoard;
            if (curPrvStoryBoard == null) return;
            // If this board has no preview clip, the global preview board's clip is used instead;
            // when neither has one, nothing is done.
            var curPrvClip = curPrvStoryBoard.ClipPrv;
            if (curPrvClip == null)
            {
                var prvStoryBoard = StoryBoardDataBase.PrvStoryBoard;
                if (prvStoryBoard != null && prvStoryBoard != curPrvStoryBoard)
                {
                    curPrvClip = prvStoryBoard.ClipPrv;
                }
                if (curPrvClip == null) return;
            }

            // The program clip falls back to the global program board in the same way, but it may
            // stay null.
            var curPgmClip = curPrvStoryBoard.ClipPgm;
            if (curPgmClip == null)
            {
                var pgmStoryBoard = StoryBoardDataBase.PgmStoryBoard;
                if (pgmStoryBoard != null && pgmStoryBoard != curPrvStoryBoard)
                {
                    curPgmClip = pgmStoryBoard.ClipPgm;
                }
            }
            var isAttached = ServerManager.IsAttachedRemoteInPgmPrevMode();
            // Only a Take status changes anything; every other status returns here.
            if (status != ChannelTakeStatus.Take)
                return;
            if (!PGMOnClickHelper.SelectPGMOnClick || isAttached)
            {
                ClipInfo nextClip = null;
                lock (curPrvStoryBoard.SyncRoot)
                {
                    // The next clip after the preview clip is taken, or the previous one when
                    // preview holds the last clip. For example, with 3 clips and the third on
                    // preview, the second is preloaded. A single-item board picks the preview clip
                    // itself, which the check below skips.
                    if (curPrvStoryBoard.ClipItemsCount > 1)
                    {
                        nextClip = curPrvStoryBoard.GetNextClip(curPrvClip);
                        if (nextClip == null)
                            nextClip = curPrvStoryBoard.GetPreviousClip(curPrvClip);
                    }
                    else
                    {
                        nextClip = curPrvClip;
                    }
                }
                if (nextClip != null && nextClip != curPrvClip)
                {
                    StoryBoardDataBase.PreloadClipOnPreview(curPrvStoryBoard, nextClip);
                }
            }
            else
            {
                // Without an attached remote and with SelectPGMOnClick set, the clips swap: the
                // former program clip returns to preview.
                SetClipOnPrv(curPgmClip);
            }
            SetClipOnPgm(curPrvClip);
        }

    }
    /// <summary>
    /// Provider for stand-alone boards. Most hooks do nothing, and removal reports success without
    /// touching the server or the local list.
    /// </summary>
    public class StandAloneStoryBoardProvider : StoryBoardProviderBase
    {
        public StandAloneStoryBoardProvider(StoryBoard strStoryBoard)
            : base(strStoryBoard)
        {
        }

        public override void AddItem(ClipInfo clip, TimeCode strTc)
        {
        }

        public override bool AddItem(ClipInfo clipNew)
        {
            return true;
        }

        public override void RemoveItemNotLoad()
        {
        }

        public override bool RemoveClipOnServer(ClipInfo clip)
        {
            return true;
        }

        public override bool RemoveClipOnLoacal(MultiCameraReview.Common.ClipInfo clip)
        {
            return true;
        }

        public override void RefreshChStatus(uint serverId, ChannelTakeStatus status)
        {
        }

        public override void Move(ClipInfo clip, ClipInfo dragTo)
        {
        }

        public override void CreateClips()
        {
        }

        public override void AddVirtualClipsToPlst()
        {
        }

        public override void LalPreloadPlaylist(bool manualLoad = false)
        {
        }

        public override void LalPreloadPlaylistElement(int index)
        {
        }

        public override void ToggleClipArchiveStatus(ClipInfo clip)
        {
            DefaultToggleClipArchiveStatus(clip);
        }

        public override void LoadToPrvCh()
        {
        }

        public override void LoadToRemote(ClipInfo clipInfo, McrChannelType channelParam)
        {
        }

        public override void LoadItemToPrv(int index, bool bManual)
        {
        }

        public override void AddElementsToPlst()
        {
        }

        public override bool ValidateElement(StoryBoard storyBoard)
        {
            return true;
        }

        public override int MaxElementCount
        {
            get { return StoryBoardConstants.StandAloneMaxElements; }
        }

        /// <summary>
        /// Does not call the base handler. On open it selects the board, asks the model to expand
        /// it, and syncs the playlist once when the board is flagged for sync.
        /// </summary>
        public override void StoryBoardStateChangeed(bool isOpen)
        {
            if (isOpen)
            {
                this.StoryBoard.IsSelected = true;
                RaisePrivoderToModelEvent(new StoryBoardExpandEventArgs(this.StoryBoard, true));
                if (StoryBoard.IsNeedSyncDataBase)
                {
                    StoryBoard.IsNeedSyncDataBase = false;
                    SyncPlayList();
                }
            }
        }
    }
}
