/*
 * Holds one storyboard: an ordered, observable list of clips plus its name, summary and state for
 * the UI. Any change to the clip list re-runs RefreshStoryBoardInfo, which renumbers the clips and
 * rebuilds the duration and item-count text for the current Mode. Lookups and refreshes take
 * SyncRoot around ClipList. The class also records which of its clips are loaded on the preview
 * and program outputs and registers itself in StoryBoardDataBase when it loads one. As a drag
 * source, it lets only its own single clips be dragged.
 */
using GalaSoft.MvvmLight;
using Lib.Base;
using Lib.Common.Time;
using Lib.LinXApi;
using MultiCameraReview.Common.DragManager;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Common.StoryBoardModel;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.DragManager.Utilities;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel;
using ObroRen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// The debugger view shows the display name, item summary, server id, mode and selection of a
    /// storyboard at a glance.
    /// </summary>
    [DebuggerDisplay("UiPlstName={UiPlstName};ItemsDescription={ItemsDescription};Serverid={Serverid};Mode={Mode};IsSelected:{IsSelected}")]
    public class StoryBoard : ObservableObject, IDragSource
    {
        /// <summary>
        /// Lock shared by the lookup, selection-position and refresh methods around ClipList;
        /// RemoveClip takes it inside its UI-thread callback.
        /// </summary>
        public object SyncRoot = new object();
        /// <summary>
        /// Backing value of DesPos; UiPlstName reads it directly, and writing it here skips the
        /// PlstName update done by the DesPos setter.
        /// </summary>
        public int desposField;

        /// <summary>
        /// Creates the clip collections and subscribes to ClipList changes, so every add, remove or
        /// move recomputes indexes and summary without the caller asking.
        /// </summary>
        public StoryBoard()
        {
            ClipList = new ObservableCollectionEx<ClipInfo>();
            ClipList.CollectionChanged += ClipListCollectionChanged;
            CacheClipList = new ObservableCollection<ClipInfo>();
            Serverid = 0;

        }

        /// <summary>
        /// A new storyboard: its key frames go to a new folder of the mode.
        /// </summary>
        public StoryBoard(string timeCode, int index, ModeType mode)
            : this(timeCode, index, mode, BitmapHelper.GetStoryBoardImageFolder(mode))
        {
        }

        /// <summary>
        /// A storyboard restored from the session keeps its key frame folder.
        /// </summary>
        public StoryBoard(string timeCode, int index, ModeType mode, string keyFrameFolder)
            : this()
        {
            // this() has already run, so ClipList exists before the mode is applied.
            TimeCode = timeCode;
            Index = index;
            KeyFrameFolder = keyFrameFolder;
            // A fresh GUID per storyboard; StartDrag and CanStartDrag compare a clip's
            // StoryboardIdentifier against it to refuse clips from other storyboards.
            StoryBoardGuid = Guid.NewGuid().ToString();
            this.SetStoryBoardMode(mode);
        }
        private ClipInfo _dragClip;

        /// <summary>
        /// Clearing the drag clip to null also stops DragDelayTimer, but only if a timer was
        /// assigned; both timers start out null.
        /// </summary>
        public ClipInfo DragClip
        {
            get
            {
                return _dragClip;
            }
            set
            {
                _dragClip = value;
                if (_dragClip == null && DragDelayTimer != null)
                {
                    DragDelayTimer.Stop();
                }
            }
        }

        public int DragFromIndex { get; set; }
        public int DragToIndex { get; set; }


        public ObservableCollectionEx<ClipInfo> ClipList { get; private set; }
        public ObservableCollection<ClipInfo> CacheClipList { get; private set; }
        /// <summary>
        /// Volatile so a flag set on one thread is seen by a reader on another.
        /// </summary>
        public volatile bool bUpdatePlstHeader = false;
        public Queue<ClipInfo> WaitToQueue = new Queue<ClipInfo>();

        public System.Timers.Timer DragDelayTimer = null;
        public System.Timers.Timer delayTimer = null;

        public TimerType _timerType = TimerType.TabManageTimer;

        public Thread UdatePlstHeaderThread { get; set; }

        public string KeyFrameFolder { get; private set; }

        /// <summary>
        /// Raises changing and changed on every set, even when the value is unchanged, unlike
        /// ArchiveStatus below.
        /// </summary>
        public System.Windows.Visibility LoadPlVisibility
        {
            get
            {
                return this._loadPlVisibility;
            }
            set
            {
                RaisePropertyChanging(() => LoadPlVisibility);
                _loadPlVisibility = value;
                RaisePropertyChanged(() => LoadPlVisibility);
            }
        }

        public LAL_ARCHIVE_STATUS ArchiveStatus
        {
            get
            {
                return this._archiveStatus;
            }
            set
            {
                // Setting the same status again is a no-op and raises nothing.
                if (_archiveStatus == value)
                {
                    return;
                }
                RaisePropertyChanging(() => ArchiveStatus);
                _archiveStatus = value;
                RaisePropertyChanged(() => ArchiveStatus);
            }
        }

        /// <summary>
        /// A second lock, separate from SyncRoot, used around playlist creation.
        /// </summary>
        public readonly object CreatePlstLock = new object();
        // 记录要创建的片单具体有哪些通道
        public LAL_CHANNEL_DETAIL[] TmpArray;
        /// <summary>
        /// Retry counters are volatile so each thread reads the latest written value.
        /// </summary>
        public volatile int CurtTryTime = 0;
        public volatile int MaxTryTimes = 0; // 最大重试次数

        private LAL_ARCHIVE_STATUS _archiveStatus = LAL_ARCHIVE_STATUS.Nothing;
        private System.Windows.Visibility _loadPlVisibility;

        /// <summary>
        /// Goes through the CreatedSuccess setter, so UiPlstName is refreshed as well.
        /// </summary>
        public void SetCreatedSuccess(bool suc)
        {
            CreatedSuccess = suc;
        }

        /// <summary>
        /// Runs under SyncRoot; the Any check skips the walk on an empty list, and the second
        /// lambda limits the call to clips whose HasNextClip is false.
        /// </summary>
        public void UpdateHasNextValue()
        {
            lock (SyncRoot)
            {
                if (ClipList.Any())
                {
                    ClipList.ForEach(p =>
                    {
                        p.UpdateHasNextValue();
                    }, p => p.HasNextClip == false);
                }
            }
        }

        /// <summary>
        /// Out-of-range indexes give null instead of throwing; GetPreviousClip and GetNextClip rely
        /// on this to return null at either end of the list.
        /// </summary>
        public ClipInfo GetClip(int index)
        {
            lock (SyncRoot)
            {
                if (index < 0 || index >= ClipList.Count)
                {
                    return null;
                }
                return ClipList[index];
            }
        }

        /// <summary>
        /// Any out-of-range index, negative or too large, is clamped to the last clip; with 3
        /// clips, index 5 or -1 both give index 2. An empty list gives null.
        /// </summary>
        public ClipInfo GetClipOrLast(int index)
        {
            lock (SyncRoot)
            {
                var count = ClipList.Count;
                if (count == 0)
                {
                    return null;
                }
                if (index < 0 || index >= count)
                {
                    index = count - 1;
                }

                return ClipList[index];
            }
        }

        /// <summary>
        /// A clip not in the list has position -1, so its previous clip is GetClip(-2), which is
        /// null.
        /// </summary>
        public ClipInfo GetPreviousClip(ClipInfo clip)
        {
            var p = GetClipPosition(clip);
            return GetClip(p - 1);
        }

        /// <summary>
        /// For a clip not in the list, position -1 makes this return the first clip. The position
        /// and the lookup take the lock separately, so the list can change in between.
        /// </summary>
        public ClipInfo GetNextClip(ClipInfo clip)
        {
            var p = GetClipPosition(clip);
            return GetClip(p + 1);
        }

        /// <summary>
        /// Only the first clip with a matching UMID is returned, or null if there is none.
        /// </summary>
        public ClipInfo GetClipByUmid(string clipId)
        {
            lock (SyncRoot)
            {
                return ClipList.FirstOrDefault(c => c.ClipUmid.Equals(clipId));
            }
        }

        /// <summary>
        /// Narrows the UMID match with the clip's own Contains check on the time code; the first
        /// such clip wins.
        /// </summary>
        public ClipInfo GetClipByUmidAndTc(string clipId, TimeCode tc)
        {
            lock (SyncRoot)
            {
                return ClipList.FirstOrDefault(c => c.ClipUmid.Equals(clipId) && c.Contains(tc));
            }
        }

        public ClipInfo GetClipByGuid(string clipGuid)
        {
            lock (SyncRoot)
            {
                return ClipList.FirstOrDefault(c => c.ClipGuid == clipGuid);
            }
        }

        /// <summary>
        /// IndexOf uses reference equality here unless ClipInfo overrides Equals; -1 means not
        /// found.
        /// </summary>
        public int GetClipPosition(ClipInfo clip)
        {
            lock (SyncRoot)
            {
                return ClipList.IndexOf(clip);
            }
        }
        /// <summary>
        /// Gives the position of the first selected clip, or -1 when none is selected or the list
        /// is empty; returning from inside the loop releases the lock.
        /// </summary>
        public int GetSelectedClipPosition()
        {
            int index = 0;

            lock (SyncRoot)
            {
                foreach (var info in ClipList)
                {
                    if (info.IsSelected)
                    {
                        return index;
                    }
                    ++index;
                }
            }

            return -1;
        }

        public ClipInfo GetSelectedClip()
        {
            lock (SyncRoot)
            {
                return ClipList.FirstOrDefault(clip => clip.IsSelected);
            }
        }

        /// <summary>
        /// SelectClip calls this first, so selecting through SelectClip leaves at most one selected
        /// clip.
        /// </summary>
        public void ClearSelection()
        {
            foreach (ClipInfo clip in ClipList)
            {
                clip.IsSelected = false;
            }
        }

        public void SelectClip(ClipInfo clip)
        {
            ClearSelection();
            if (clip != null)
            {
                clip.IsSelected = true;
            }
        }


        /// <summary>
        /// An out-of-range index selects the last clip; on an empty list the item is null, so the
        /// call only clears the selection.
        /// </summary>
        public void SelectClip(int index)
        {
            var item = GetClipOrLast(index);
            SelectClip(item);
        }

        /// <summary>
        /// Runs on the UI thread. A clip loaded on preview or program is unloaded first, which
        /// resets its IsPgm2 or IsPgm1 flag. Removing it raises CollectionChanged, so
        /// RefreshStoryBoardInfo runs while SyncRoot is still held; Monitor locks are re-entrant,
        /// so the same thread takes it again without blocking.
        /// </summary>
        public void RemoveClip(ClipInfo clip)
        {
            DispatcherHelper.InvokeOnUi(() =>
            {
                lock (SyncRoot)
                {
                    if (clip == ClipPrv)
                    {
                        SetLoadedClipOnPrv(null);
                    }
                    else if (clip == ClipPgm)
                    {
                        SetLoadedClipOnPgm(null);
                    }
                    ClipList.Remove(clip);
                }
            });
        }

        private void ClipListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshStoryBoardInfo();
        }
        /// <summary>
        /// One pass under SyncRoot sums Durtion, renumbers ClipIndex from 1 and stores the total on
        /// every clip. The text for Duration and ItemsDescription is then built according to Mode.
        /// </summary>
        public void RefreshStoryBoardInfo()
        {
            long clipDuration = 0;

            lock (SyncRoot)
            {
                _clipItemsCount = ClipList.Count;

                var index = 1; // 第几个片段
                ClipInfo prv = null; // 用于保存上一条记录
                foreach (var clip in ClipList)
                {
                    // 计算片单时长
                    clipDuration += clip.Durtion;

                    // 同步索引，用于档期片单中可能会存在
                    clip.ClipIndex = index;
                    clip.TotalCount = _clipItemsCount;
                    index++;

                    #region ARCHOR
                    // 设置archor按钮的位置
                    if (Mode == ModeType.Schedule)
                    {
                        // Each schedule clip starts with both markers collapsed, so markers from
                        // an earlier refresh disappear once neighbours no longer meet. The
                        // previous clip was already reset on its own turn, so setting its top
                        // marker here survives.
                        clip.ArchorInfo.ArchorBtnVisible = Visibility.Collapsed;
                        clip.ArchorInfo.ArchorTopVisible = Visibility.Collapsed;

                        if (prv == null)
                        {
                            prv = clip;
                        }
                        else
                        {
                            // Markers appear only where a clip starts exactly at the previous
                            // clip's out point; if clip 1 ends at 10:00:05:00 and clip 2 starts at
                            // 10:00:05:00, clip 2 shows the button and clip 1 shows the top
                            // marker.
                            if (prv.TcOutTimeCode.HasValue)
                            {
                                if (prv.TcOutTimeCode.Value == clip.TcInTimeCode)
                                {
                                    clip.ArchorInfo.ArchorBtnVisible = Visibility.Visible;
                                    prv.ArchorInfo.ArchorTopVisible = Visibility.Visible;
                                }
                            }

                            prv = clip;
                        }
                    }
                    #endregion
                }
            }

            // In Replay mode, Duration shows the first clip's TcIn and the summary is blank; an
            // empty replay list falls through to the normal summary below.
            if (Mode == ModeType.Replay)
            {
                var one = ClipList.FirstOrDefault();
                if (one != null)
                {
                    _duration = one.TcIn;
                    RaisePropertyChanged(() => Duration);
                    ItemsDescription = "";

                    return;
                }
            }

            // Event storyboards show neither a duration nor an item count.
            if (Mode == ModeType.Event)
            {
                _duration = "";
                ItemsDescription = "";
                return;
            }

            if (clipDuration == 0)
            {
                _duration = string.Empty;
            }

            // The summed duration is turned into a TimeCodeSpan at the server frame rate and shown
            // with a leading "- ".
            var timeSpan = new TimeCodeSpan(clipDuration, ServerManager.ServerFrameRate());
            _duration = string.Format("- {0}", timeSpan);

            // Only counts above one get the plural form: 0 gives "0 Clip", 1 gives "1 Clip", 3
            // gives "3 Clips".
            var clipLiteral = ClipItemsCount > 1
                                  ? LanguageResourceManager.Instance.Clip + "s"
                                  : LanguageResourceManager.Instance.Clip;
            ItemsDescription = string.Format("{0} {1}", ClipItemsCount, clipLiteral);
            // Duration has no setter, so its change is raised here; ItemsDescription raises its
            // own through its setter.
            RaisePropertyChanged(() => Duration);
        }

        public void SetKeyFrameFolder(string folder)
        {
            KeyFrameFolder = folder;
        }

        /// <summary>
        /// Asks the server whether a playlist exists for this storyboard's Serverid and DesPos.
        /// </summary>
        public bool ExistOnServer()
        {
            return ServerManager.IsPlayListExist(Serverid, DesPos);
        }

        #region property
        // 片单名称
        private string _plstName;
        /// <summary>
        /// Setting the name raises a change of UiPlstName, since the displayed name is built from
        /// it.
        /// </summary>
        public string PlstName
        {
            get { return _plstName; }
            set
            {
                _plstName = value;
                RaisePropertyChanged(() => UiPlstName);
            }
        }

        /// <summary>
        /// Replay and Event boards show a label with their per-mode index, or "index: name" once
        /// named. Other modes show "PL" plus desposField; for example, position 5 named "News"
        /// gives "PL5 - News". A Category board that was not created successfully shows just "PL".
        /// </summary>
        public string UiPlstName
        {
            get
            {
                string ret;
                if (Mode == ModeType.Replay)
                {
                    ret = "REPLAY SEQUENCE " + StoryBoardDataBase.GetStoryBoardReIndexByMode(this);

                    if (!string.IsNullOrEmpty(PlstName))
                    {
                        ret = String.Format("{0}: {1}", StoryBoardDataBase.GetStoryBoardReIndexByMode(this), PlstName);
                    }
                }
                else if (Mode == ModeType.Event) 
                {
                    ret = "EVENT " + StoryBoardDataBase.GetStoryBoardReIndexByMode(this);

                    if (!string.IsNullOrEmpty(PlstName))
                    {
                        ret = String.Format("{0}: {1}", StoryBoardDataBase.GetStoryBoardReIndexByMode(this), PlstName);
                    }
                }
                else
                {
                    ret = String.Format("PL{0}", desposField);

                    if (!String.IsNullOrEmpty(PlstName))
                    {
                        ret = String.Format("PL{0} - {1}", desposField, PlstName);
                    }

                    if (!CreatedSuccess && Mode == ModeType.Category)
                    {
                        ret = "PL";
                    }
                }

                return ret;
            }
        }


        // 包含图框数
        private int _clipItemsCount;


        /// <summary>
        /// Read-only; only RefreshStoryBoardInfo sets the backing count.
        /// </summary>
        [Description("ClipItemsCount")]
        public int ClipItemsCount
        {
            get
            {
                return _clipItemsCount;
            }

        }

        // 图框数描述
        private string _itemsDescription;

        [Description("ItemsDescription")]
        public string ItemsDescription
        {
            get
            {
                return _itemsDescription;
            }
            set
            {
                if (_itemsDescription == value)
                {
                    return;
                }
                RaisePropertyChanging(() => ItemsDescription);
                _itemsDescription = value;
                RaisePropertyChanged(() => ItemsDescription);
            }
        }


        // 总时长
        private string _duration;

        [Description("Duration")]
        public string Duration
        {
            get
            {
                return _duration;
            }
        }

        // 是否展开
        private bool _isExpanded;

        /// <summary>
        /// On a real change, Provider is told before the changed event is raised, so Provider must
        /// be set before IsExpanded is changed or the setter throws.
        /// </summary>
        [Description("IsExpanded")]
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }

                RaisePropertyChanging(() => IsExpanded);
                _isExpanded = value;

                Provider.StoryBoardStateChangeed(value);

                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public string StoryBoardGuid { get; private set; }
        #endregion

        #region Clip
        private ClipInfo _clipPrv;
        private ClipInfo _clipPgm;

        /// <summary>
        /// Read-only; change it through SetLoadedClipOnPrv so the clip flags and StoryBoardDataBase
        /// stay in step.
        /// </summary>
        public ClipInfo ClipPrv
        {
            get
            {
                return _clipPrv;
            }
        }

        public ClipInfo ClipPgm
        {
            get
            {
                return _clipPgm;
            }
        }



        public void ClearLoadedClip()
        {
            SetLoadedClipOnPrv(null);
            SetLoadedClipOnPgm(null);
        }

        /// <summary>
        /// Setting the same clip is a no-op. The old preview clip loses IsPgm2 and the new one
        /// gains it, and this board becomes StoryBoardDataBase.PrvStoryBoard with a log entry.
        /// Passing null only clears the old clip's flag and leaves PrvStoryBoard as it was.
        /// </summary>
        public void SetLoadedClipOnPrv(ClipInfo value)
        {
            if (value == _clipPrv)
            {
                return;
            }

            if (_clipPrv != null)
            {
                _clipPrv.IsPgm2 = false;
            }

            if (value != null)
            {
                StoryBoardDataBase.PrvStoryBoard = this;
                value.IsPgm2 = true;
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "SetClipOnPrv REC-{0} {1} {2}",
                                value.ChannelId, value.LSMID, value.ClipUmid);
            }

            _clipPrv = value;
        }

        /// <summary>
        /// Mirrors SetLoadedClipOnPrv for the program output, using IsPgm1 and
        /// StoryBoardDataBase.PgmStoryBoard.
        /// </summary>
        public void SetLoadedClipOnPgm(ClipInfo value)
        {
            if (value == _clipPgm)
            {
                return;
            }

            if (_clipPgm != null)
            {
                _clipPgm.IsPgm1 = false;
            }

            if (value != null)
            {
                StoryBoardDataBase.PgmStoryBoard = this;

                value.IsPgm1 = true;
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "SetClipOnPgm REC-{0} {1} {2}",
                                value.ChannelId, value.LSMID, value.ClipUmid);
            }

            _clipPgm = value;
        }
        #endregion

        public bool BatchDeleteItems { get; set; }

        public ModeType Mode
        {
            get { return _mode; }
            // No equality check, so every set raises a change notification.
            set
            {
                _mode = value;
                RaisePropertyChanged(() => PlstName);
            }
        }

        // 是否已创建
        public bool Created { get; set; }

        /// <summary>
        /// 片单是否已成功创建
        /// </summary>
        public bool CreatedSuccess
        {
            get
            {
                return _createdSuccess;
            }
            set
            {
                _createdSuccess = value;
                RaisePropertyChanged(() => UiPlstName);
            }
        }

        public int Index { get; private set; }

        public uint Serverid { get; set; }

        /// <summary>
        /// Once CreatedSuccess is true, setting the position also renames the playlist, e.g. 7
        /// gives PlstName "PL 7"; before that, only the number is stored.
        /// </summary>
        public int DesPos
        {
            get
            {
                return desposField;
            }
            set
            {
                desposField = value;

                if (CreatedSuccess)
                {
                    PlstName = "PL " + desposField;
                }
            }
        }

        public StoryBoardProviderBase Provider { get; set; }

        /// <summary>
        /// 项目启动时数据库里面不存在的片单
        /// 在片单中删第一个图框,或者在片单中添加第一个图框需要同步数据库
        /// </summary>
        public bool IsNeedSyncDataBase { get; set; }

        /// <summary>
        /// Reads the list count without taking SyncRoot.
        /// </summary>
        public int Count { get { return ClipList.Count; } }

        /// <summary>
        /// True when any clip of this board is loaded on either output.
        /// </summary>
        public bool IsOnAir()
        {
            return this._clipPgm != null || _clipPrv != null;
        }

        #region UI property
        /// <summary>
        /// Selecting a board deselects every selected board of the same Mode, this one included,
        /// before _isSelected is set, so this board still ends up selected. The nested sets pass
        /// false, so they cause no further cascade. Deselecting changes only this board, and the
        /// brush follows the new state.
        /// </summary>
        [Description("IsSelected")]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                RaisePropertyChanging(() => IsSelected);

                // 取消当前模式下的其他片单的选中状态
                if (value)
                {
                    StoryBoardDataBase.UpdateStoryBoards(o => o.IsSelected && o.Mode == Mode,
                                                         o => o.IsSelected = false);
                }

                _isSelected = value;
                Brushes = _isSelected ? BrushType.Selected : BrushType.Normal;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        private bool _createdSuccess;
        private BrushType _brushes;
        private ModeType _mode;
        [Description("Brushes")]
        public BrushType Brushes
        {
            get { return _brushes; }
            set
            {
                // Same value again is a no-op, so toggling selection back and forth raises brush
                // changes only on real changes.
                if (_brushes == value)
                {
                    return;
                }

                RaisePropertyChanging(() => Brushes);
                _brushes = value;
                RaisePropertyChanged(() => Brushes);
            }
        }

        #endregion
        public string TimeCode;
        public string Umid;

        public bool IsReload = false;


        public void SetDragFromIndex(int from)
        {
            DragFromIndex = from;
        }

        public void SetDragToIndex(int to)
        {
            DragToIndex = to;
        }

        #region IDragProvider
        private bool _isSelected;

        /// <summary>
        /// One source item is dragged as itself; several become a dynamically typed list, which is
        /// not a ClipInfo and so gets no effects, so multi-item drags are refused. With no items,
        /// Data keeps whatever it held before. Only a clip from this storyboard gets Copy and Move.
        /// </summary>
        public void StartDrag(IDragInfo dragInfo)
        {
            var items = dragInfo.SourceItems.Cast<object>().Count();
            if (items == 1)
            {
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            }
            else if (items > 1)
            {
                dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }

            if (dragInfo.Data == null)
            {
                dragInfo.Effects = DragDropEffects.None;
                return;
            }


            var originalSource = dragInfo.Data as ClipInfo;
            if (originalSource == null)
            {
                dragInfo.Effects = DragDropEffects.None;
                return;
            }


            dragInfo.Effects = originalSource.StoryboardIdentifier == StoryBoardGuid
                                   ? DragDropEffects.Copy | DragDropEffects.Move
                                   : DragDropEffects.None;
        }

        /// <summary>
        /// Null data is allowed, leaving the decision to StartDrag; data that is not a clip, or a
        /// clip from another storyboard, is refused.
        /// </summary>
        public bool CanStartDrag(IDragInfo dragInfo)
        {
            if (dragInfo.Data == null)
            {
                return true;
            }

            var originalSource = dragInfo.Data as ClipInfo;
            if (originalSource == null)
            {
                return false;
            }

            if (originalSource.StoryboardIdentifier == StoryBoardGuid)
            {
                return true;
            }


            return false;
        }

        public void Dropped(IDropInfo dropInfo)
        {
        }

        public void DragCancelled()
        {
        }
        #endregion
        /// <summary>
        /// Lets callers refresh the displayed name after something it reads changes outside its
        /// setters, such as desposField being written directly or the per-mode index in
        /// StoryBoardDataBase.
        /// </summary>
        public void RaisePropertyChange()
        {
            RaisePropertyChanged(() => UiPlstName);
        }

        public string AnchorGuid
        {
            get;
            set;
        }
    }
}
