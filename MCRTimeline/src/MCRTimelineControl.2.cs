/*
 * Keeps every point drawn on the timeline (user markers, storyboard markers, the live and cache
 * markers, and the clip in/out points) in one observable collection, and shows it through a
 * filtered view bound to timelineControl. The visible time range comes either from the zoom width
 * anchored at a start or end time, or from explicit start and end times. The range is stored in a
 * TimeCodePoint that also drives the three time labels. Normal markers are saved together with
 * that range to a config file after each marker change, and loaded from it again. Messenger
 * messages add, move or remove storyboard markers.
 */
namespace MCRTimeline
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Threading;
    using GalaSoft.MvvmLight.Command;
    using Lib.Base;
    using Lib.Common.Time;
    using Lib.LinXApi;
    using MultiCameraReview.Core.Core;
    using MultiCameraReview.Core.Helper;
    using Timeline.Props;

    /// <summary>
    /// Interaction logic for MCRTimelineControl.xaml
    /// </summary>
    public partial class MCRTimelineControl : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Current visible range, replaced on every accepted range change in InvokeSetTime. It
        /// stays null until a range with different start and end has been set; StartTimeCode,
        /// EndTimeCode and SaveMarkers depend on it.
        /// </summary>
        private TimeCodePoint _timeCodePointForColumn;

        /// <summary>
        /// Indexed by the zoom slider value, so that value must stay within 0..10: index 0 is 1440
        /// minutes (a full day) and index 10 is 1 minute.
        /// </summary>
        private readonly int[] _zooms = { 1440, 720, 360, 180, 90, 45, 20, 10, 5, 2, 1 }; // Unit: min
        /// <summary>
        /// Starting zoom width, equal to _zooms[7]; it is overwritten from the table on each slider
        /// change.
        /// </summary>
        private int _zoomValue = 10; // Unit: min

        /// <summary>
        /// Holds every point shown on the timeline; markers and clip points are mixed here, and
        /// MarkerInfos picks the markers out of it.
        /// </summary>
        protected readonly ObservableCollection<ItemPointInfo> ItemPointInfos = new ObservableCollection<ItemPointInfo>();
        /// <summary>
        /// A single live-position marker. SetEndTimeCodeRange adds it to the collection once, and
        /// LiveMarkTimeCode moves it afterwards. Its CurrentTime type keeps it out of marker
        /// navigation, and it stays visible when the filter flag is on.
        /// </summary>
        private readonly MarkerInfo _markerLiveInfo = new MarkerInfo(MarkerType.CurrentTime, ModeType.All, Guid.NewGuid().ToString(), null) { HorizontalStartItem = new TimeCode() };

        /// <summary>
        /// A single cache-start marker that is added together with the live marker.
        /// UpdateCacheMarker only moves it and does not add it.
        /// </summary>
        private readonly MarkerInfo _markerCacheStartInfo = new MarkerInfo(MarkerType.CacheMarker, ModeType.All, Guid.NewGuid().ToString(), null) { HorizontalStartItem = new TimeCode(), MarkerName = "Start of video cache" };

        /// <summary>
        /// One-shot timer: the tick handler stops it and raises the click event for the MarkerInfo
        /// stored in Tag. Tag must hold a MarkerInfo before the timer starts, otherwise the cast
        /// fails.
        /// </summary>
        private readonly DispatcherTimer _checkMouseClickTimer = new DispatcherTimer();
        /// <summary>
        /// Each clip point is one reused instance whose time is moved in place. Only the In and Out
        /// points are added to the collection by AddClipIn/AddClipOut.
        /// </summary>
        private readonly ClipInOutInfo _clipInInfo = new ClipInOutInfo(ClipMarkType.In);
        private readonly ClipInOutInfo _clipOutInfo = new ClipInOutInfo(ClipMarkType.Out);
        private readonly ClipInOutInfo _clipGardBandInInfo = new ClipInOutInfo(ClipMarkType.GardBandIn);
        private readonly ClipInOutInfo _clipGardBandOutInfo = new ClipInOutInfo(ClipMarkType.GardBandOut);

        /// <summary>
        /// Wraps ItemPointInfos so CollectionViewSource_Filter can hide markers without removing
        /// them from the collection.
        /// </summary>
        private readonly CollectionViewSource _collectionViewSource = new CollectionViewSource();

        /// <summary>
        /// The same file is read by LoadMarkers and overwritten by SaveMarkers.
        /// </summary>
        private readonly string _markerPath = Path.Combine(IOHelper.BaseBaseDirectory, @"Config\MCR.Markers.cfg");

        /// <summary>
        /// Set by GetNextMark to the id of the marker it returns. GetPreviousCue only logs it.
        /// </summary>
        protected string CurrentMatrkId { get; set; }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// The filter handler is attached before Source is set, so the first view built is already
        /// filtered. The two RelayCommands are stored as local values of the dependency properties.
        /// </summary>
        public MCRTimelineControl()
        {
            InitializeComponent();

            _collectionViewSource.Filter += CollectionViewSource_Filter;
            _collectionViewSource.Source = ItemPointInfos;

            timelineControl.ItemsSource = _collectionViewSource.View;
            _checkMouseClickTimer.Interval = TimeSpan.FromMilliseconds(200);
            _checkMouseClickTimer.Tick += CheckMouseClickTimer_Tick;

            ClickKeywordCommand = new RelayCommand<MarkerInfo>(ClickKeywordCommandHandler);
            ClickMarkerCommand = new RelayCommand<MarkerInfo>(ClickMarkerCommandHandler);

            // The storyboards (MultiCameraReview.Common) keep their marker here: id = storyboard guid.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<Message.TimeLineUpdatePlayListTimeCodeMessage>(this,
                m => UpdateOrAddMark(m.TimeCode, MarkerType.StoryBoard, m.MakerId, m.Name, m.ClipModeType));
            // Storyboard messages go through the marker methods with type StoryBoard. For
            // deletion, the message's Name is matched against marker ids.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<Message.TimeLineDeletePlayListerMessage>(this,
                m => ClearMarker(MarkerType.StoryBoard, m.Name));
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Moves the cache marker without touching the collection, so it is drawn only after
        /// SetEndTimeCodeRange has added it.
        /// </summary>
        public void UpdateCacheMarker(TimeCode newTimeCode)
        {
            _markerCacheStartInfo.HorizontalStartItem = newTimeCode;
        }

        /// <summary>
        /// Keeps the given end and sets start to end minus the zoom width. Example: zoom 10 and end
        /// 12:00:00 give start 11:50:00 and centre 11:55:00. The first call also places the live
        /// and cache markers at the end time. Exceptions are passed to
        /// ExceptionHandler.ThrowException.
        /// </summary>
        public void SetEndTimeCodeRange(TimeCode endTimeCode)
        {
            try
            {
                // The zoom width in minutes is multiplied by 60 (10 gives 600) to build the span,
                // then subtracted in fields at the end time's frame rate and parity.
                var newStartTimeCode = endTimeCode.SubtractFields(new TimeCodeSpan(0, 0, _zoomValue * 60, 0, endTimeCode.Parity, endTimeCode.FrameRate).TotalFields);
                var newCenterTimeCode = CalcCenterTimeCodeFromZoom(endTimeCode);
                SetTimeCodeRange(newStartTimeCode, endTimeCode, newCenterTimeCode);

                // Guarded by _hasLiveMarker so that later calls do not add the two single marker
                // instances again.
                if (!_hasLiveMarker)
                {
                    // Indicate the time line live marker (vertical red line)
                    _hasLiveMarker = true;
                    _markerLiveInfo.HorizontalStartItem = endTimeCode;
                    ItemPointInfos.Add(_markerLiveInfo);
                    // Cache marker
                    _markerCacheStartInfo.HorizontalStartItem = endTimeCode;
                    ItemPointInfos.Add(_markerCacheStartInfo);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
        }


        /// <summary>
        /// Set once the live and cache markers have been added; nothing in this class resets it.
        /// </summary>
        private bool _hasLiveMarker;
        private bool _filterStoryBoardAndNormalMarkerType;

        /// <summary>
        /// Mirror of SetEndTimeCodeRange: end = start plus the zoom width. The centre is computed
        /// from the new end minus half the width, which lands at start plus half the width.
        /// </summary>
        public void SetStartTimeCodeRange(TimeCode startTimeCode)
        {
            var newEndTimeCode = startTimeCode.AddFields(new TimeCodeSpan(0, 0, _zoomValue * 60, 0, startTimeCode.Parity, startTimeCode.FrameRate).TotalFields);
            var newCenterTimeCode = CalcCenterTimeCodeFromZoom(newEndTimeCode);
            SetTimeCodeRange(startTimeCode, newEndTimeCode, newCenterTimeCode);
        }


        /// <summary>
        /// Uses the midpoint of the two times as the centre label. The guard-band labels show the
        /// same start and end.
        /// </summary>
        public void SetStartAndEndTimeCodeRange(TimeCode startTimeCode, TimeCode endTimeCode)
        {
            var newCenterTimeCode = CalcCenterTimeCodeFromStartEnd(startTimeCode, endTimeCode);
            SetTimeCodeRange(startTimeCode, endTimeCode, newCenterTimeCode);
        }

        /// <summary>
        /// Synchronized locks on this instance. It records the play range, shows it as the visible
        /// range, moves the clip in/out points to its ends, hides the arrow and lets UpdateAction
        /// redraw with reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetStartAndEndTimeCodeRange(TimeCode startTimeCode, TimeCode endTimeCode, TimeCode gardbandStartTimeCode, TimeCode gardBandEndTimeCode)
        {
            PlayStartTimeCode = startTimeCode;
            PlayEndTimeCode = endTimeCode;

            var newCenterTimeCode = CalcCenterTimeCodeFromStartEnd(startTimeCode, endTimeCode);
            SetTimeCodeRange(startTimeCode, endTimeCode, newCenterTimeCode, startTimeCode, endTimeCode);

            UpdateClipOut(endTimeCode);
            UpdateClipIn(startTimeCode);

            ShowHideArrow();
            
            UpdateAction(true);
        }

        /// <summary>
        /// Both overloads funnel into InvokeSetTime. This one lets the label times differ from the
        /// column range.
        /// </summary>
        private void SetTimeCodeRange(TimeCode startTimeCode, TimeCode endTimeCode, TimeCode centerTimeCode, TimeCode gardBandStartTimeCode, TimeCode gardBandEndTimeCode)
        {
            InvokeSetTime(ref startTimeCode, ref endTimeCode, ref centerTimeCode, ref gardBandStartTimeCode, ref gardBandEndTimeCode);
        }

        /// <summary>
        /// A zero-length range is rejected, which leaves the labels and the column source
        /// unchanged. Each label is rewritten only for a time with a positive field count, so a
        /// zero time keeps the previous text. A new TimeCodePoint is then assigned to
        /// ColumnItemSource.
        /// </summary>
        private void InvokeSetTime(ref TimeCode startTimeCode, ref TimeCode endTimeCode, ref TimeCode centerTimeCode, ref TimeCode gardBandStartTimeCode, ref TimeCode gardBandEndTimeCode)
        {
            if (endTimeCode.ToTotalFields() == startTimeCode.ToTotalFields())
            {
                return;
            }

            if (gardBandStartTimeCode.ToTotalFields() > 0)
            {
                tblHomeTimeCode.Text = gardBandStartTimeCode.ToStringWithoutDateMax24Hour();
            }

            if (centerTimeCode.ToTotalFields() > 0)
            {
                tblCenterTimeCode.Text = centerTimeCode.ToStringWithoutDateMax24Hour();
            }

            if (gardBandEndTimeCode.ToTotalFields() > 0)
            {
                tblEndTimeCode.Text = gardBandEndTimeCode.ToStringWithoutDateMax24Hour();
            }

            _timeCodePointForColumn = new TimeCodePoint(startTimeCode, endTimeCode, gardBandStartTimeCode, gardBandEndTimeCode);
            timelineControl.ColumnItemSource = _timeCodePointForColumn;
        }

        /// <summary>
        /// Passes start and end again as the guard-band times, so the home and end labels show the
        /// range bounds.
        /// </summary>
        private void SetTimeCodeRange(TimeCode startTimeCode, TimeCode endTimeCode, TimeCode centerTimeCode)
        {
            InvokeSetTime(ref startTimeCode, ref endTimeCode, ref centerTimeCode, ref startTimeCode, ref endTimeCode);
        }

        /// <summary>
        /// Duplicates are checked only for NormalMarker: a normal marker with the same time and
        /// creation mode is skipped. Every other type is always added. With invokeSave false the
        /// file is not written, which LoadMarkers uses while it rebuilds the list.
        /// </summary>
        public void AddMark(TimeCode timeCode, MarkerType markerType, string markerId, string markerName, ModeType modeType, string[] markerKwds, bool invokeSave = true)
        {
            if (markerType == MarkerType.NormalMarker)
            {
                if (ItemPointInfos.Any())
                {
                    var items = ItemPointInfos.Where(o => (TimeCode)o.HorizontalStartItem == timeCode).ToList();
                    if (items.Any() && items.OfType<MarkerInfo>().Any(o => o.MarkerType == markerType && o.CreateModeType == modeType))
                    {
                        return;
                    }
                }
            }

            var markerItemPointInfo = new MarkerInfo(markerType, modeType, markerId, null) { HorizontalStartItem = timeCode, MarkerName = markerName, Keywords = markerKwds };
            ItemPointInfos.Add(markerItemPointInfo);

            LogWriter.Write(TraceEventType.Information, string.Format("MCRTimelineControl::AddMark:{0}", markerItemPointInfo));

            if (invokeSave)
            {
                SaveMarkers();
            }
        }

        /// <summary>
        /// Looks up a marker by type and id. If found, it is renamed and moved, and UpdateMarker
        /// saves. Otherwise a new one is added with no keywords. Only normal markers end up in the
        /// file, so storyboard markers are not restored by LoadMarkers.
        /// </summary>
        public void UpdateOrAddMark(TimeCode timeCode, MarkerType markerType, string markerId, string markerName, ModeType modeType)
        {
            var markerInfo = (from MarkerInfo s in MarkerInfos where s.MarkerType == markerType && s.MarkerId == markerId select s).FirstOrDefault();
            if (markerInfo != null)
            {
                markerInfo.MarkerName = markerName;
                UpdateMarker(markerInfo, timeCode);
            }
            else
            {
                AddMark(timeCode, markerType, markerId, markerName, modeType, null);
            }
        }

        /// <summary>
        /// Matches by id alone, ignoring type, takes the first match and saves. An unknown id does
        /// nothing.
        /// </summary>
        public void UpdateMarkerKeywords(string markerId, string[] keywords)
        {
            var markerInfo = (from MarkerInfo s in MarkerInfos where s.MarkerId == markerId select s).FirstOrDefault();
            if (markerInfo != null)
            {
                markerInfo.Keywords = keywords;
                SaveMarkers();
            }            
        }

        /// <summary>
        /// Returns the earliest marker strictly after timeCode. It excludes CurrentTime markers and
        /// accepts mode All or the given mode. When several markers share a time, the one with the
        /// lowest MarkerType value wins. Example: markers at 10:00 and 10:05 and a query at 10:00
        /// return the 10:05 one. Returns null when none is later.
        /// </summary>
        public MarkerInfo GetNextMark(TimeCode timeCode, ModeType createModeType)
        {
            LogWriter.Write(TraceEventType.Information, $"{nameof(MCRTimelineControl)}::{nameof(GetNextMark)}:{createModeType},{timeCode}, {nameof(CurrentMatrkId)}:{CurrentMatrkId}");

            // Includes markers at timeCode itself and is only used for logging; the result comes
            // from the query below.
            var nextGroupMarkers = MarkerInfos.Where(s => (s.MarkerType != MarkerType.CurrentTime && (s.CreateModeType == ModeType.All || s.CreateModeType == createModeType) && (TimeCode)s.HorizontalStartItem >= timeCode)).OrderBy(s => (TimeCode)s.HorizontalStartItem).ToList();
            PrintMarkers(nextGroupMarkers);
            var nextMarker = MarkerInfos.Where(s => (s.MarkerType != MarkerType.CurrentTime && (s.CreateModeType == ModeType.All || s.CreateModeType == createModeType) && (TimeCode)s.HorizontalStartItem > timeCode)).GroupBy(p => (TimeCode)p.HorizontalStartItem).Select(g => g.OrderBy(i => i.MarkerType).First()).OrderBy(s => (TimeCode)s.HorizontalStartItem).FirstOrDefault();
            if (nextMarker != null)
            {
                CurrentMatrkId = nextMarker.MarkerId;
            }
            LogWriter.Write(TraceEventType.Information, $"{nameof(MCRTimelineControl)}::{nameof(GetNextMark)} => {(nextMarker == null ? "NULL" : nextMarker.ToString())}, {nameof(CurrentMatrkId)}:{CurrentMatrkId}");
            return nextMarker;
        }

        /// <summary>
        /// Same filters as GetNextMark, but picks the latest marker strictly before timeCode. It
        /// does not change CurrentMatrkId.
        /// </summary>
        public MarkerInfo GetPreviousCue(TimeCode timeCode, ModeType createModeType)
        {
            LogWriter.Write(TraceEventType.Information, $"{nameof(MCRTimelineControl)}::{nameof(GetPreviousCue)}:{createModeType},{timeCode}, {nameof(CurrentMatrkId)}:{CurrentMatrkId}");

            var previousGroupMarkers = MarkerInfos.Where(s => (s.MarkerType != MarkerType.CurrentTime && (s.CreateModeType == ModeType.All || s.CreateModeType == createModeType) && (TimeCode)s.HorizontalStartItem <= timeCode)).OrderByDescending(s => (TimeCode)s.HorizontalStartItem).ToList();
            PrintMarkers(previousGroupMarkers);
            var previousCue = MarkerInfos.Where(s => (s.MarkerType != MarkerType.CurrentTime && (s.CreateModeType == ModeType.All || s.CreateModeType == createModeType) && (TimeCode)s.HorizontalStartItem < timeCode)).GroupBy(p => (TimeCode)p.HorizontalStartItem).Select(g => g.OrderBy(i => i.MarkerType).First()).OrderByDescending(s => (TimeCode)s.HorizontalStartItem).FirstOrDefault();
            LogWriter.Write(TraceEventType.Information, $"{nameof(MCRTimelineControl)}::{nameof(GetPreviousCue)} => {(previousCue == null ? "NULL" : previousCue.ToString())}, CurrentMatrkId:{CurrentMatrkId}");
            return previousCue;
        }

        private void PrintMarkers(List<MarkerInfo> markers)
        {
            foreach (var markerInfo in markers)
            {
                LogWriter.Write(TraceEventType.Information, $"{nameof(MCRTimelineControl)}::{nameof(PrintMarkers)} {markerInfo}");
            }
        }

        /// <summary>
        /// Moves the single In point and adds it at most once, so repeated calls only change its
        /// time.
        /// </summary>
        protected void AddClipIn(TimeCode timeCode)
        {
            _clipInInfo.HorizontalStartItem = timeCode;
            if (ItemPointInfos.FirstOrDefault(s => s == _clipInInfo) == null)
            {
                ItemPointInfos.Add(_clipInInfo);
            }
        }

        protected void AddClipOut(TimeCode timeCode)
        {
            _clipOutInfo.HorizontalStartItem = timeCode;
            if (ItemPointInfos.FirstOrDefault(s => s == _clipOutInfo) == null)
            {
                ItemPointInfos.Add(_clipOutInfo);
            }
        }

        /// <summary>
        /// Only sets the guard-band time; the point is not added to the collection here.
        /// </summary>
        protected void AddClipGardBandOut(TimeCode endTime)
        {
            _clipGardBandOutInfo.HorizontalStartItem = endTime;
        }

        protected void AddClipGardBandIn(TimeCode startTime)
        {
            _clipGardBandInInfo.HorizontalStartItem = startTime;
        }

        /// <summary>
        /// Moves the In point without adding it, so it is drawn only if AddClipIn has added it.
        /// </summary>
        public virtual void UpdateClipIn(TimeCode timeCode)
        {
            _clipInInfo.HorizontalStartItem = timeCode;
        }

        public virtual void UpdateClipOut(TimeCode timeCode)
        {
            _clipOutInfo.HorizontalStartItem = timeCode;
        }

        public void RemoveClipIn()
        {
            InvokeRemovePoint(ClipMarkType.In);
        }

        /// <summary>
        /// Removes every clip point of the given type. The instance keeps its last time, so
        /// ClipInTimeCode and the related properties still report it after removal.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void InvokeRemovePoint(ClipMarkType markType)
        {
            ItemPointInfos.RemoveAll(o => o is ClipInOutInfo d && d.ClipMarkType == markType);
        }

        public void RemoveClipOut()
        {
            InvokeRemovePoint(ClipMarkType.Out);
        }

        public void RemoveClipGardBandIn()
        {
            InvokeRemovePoint(ClipMarkType.GardBandIn);
        }

        public void RemoveClipGardBandOut()
        {
            InvokeRemovePoint(ClipMarkType.GardBandOut);
        }

        /// <summary>
        /// The matches are copied with ToList first, because MarkerInfos is a lazy query over
        /// ItemPointInfos and removing items while enumerating it would fail. The file is saved
        /// even when nothing matched.
        /// </summary>
        public void ClearMarkers(MarkerType markerType)
        {
            foreach (var markerInfo in (from s in MarkerInfos where s.MarkerType == markerType select s).ToList())
            {
                ItemPointInfos.Remove(markerInfo);
            }

            // 保存当前Mark
            SaveMarkers();
        }

        public bool HasMaker(MarkerType markerType)
        {
            return MarkerInfos.Any(s => s.MarkerType == markerType);
        }

        /// <summary>
        /// Removes at most one marker matching type and id, then always saves.
        /// </summary>
        public void ClearMarker(MarkerType markerType, string markerId)
        {
            var markerInfo = (from MarkerInfo s in MarkerInfos where s.MarkerType == markerType && s.MarkerId == markerId select s).FirstOrDefault();
            if (markerInfo != null)
            {
                ItemPointInfos.Remove(markerInfo);
            }

            SaveMarkers();
        }

        /// <summary>
        /// Raised by the mouse-click timer tick. MarkerEvent is raised by the keyword command and
        /// ClickMarkerEvent by the marker command.
        /// </summary>
        public event EventHandler<MarkerEventArgs> MarkerMouseLeftButtonDownClick;
        public event EventHandler<MarkerEventArgs> MarkerEvent;
        public event EventHandler<MarkerEventArgs> ClickMarkerEvent;

        /// <summary>
        /// A missing file or bytes that fail to deserialize leave the control unchanged. Otherwise
        /// the saved range is applied first and the markers are added without saving on each one.
        /// Normal markers already present at the same time and mode are skipped.
        /// </summary>
        public void LoadMarkers()
        {
            if (File.Exists(_markerPath))
            {
                MarkersInfoForStore markerInfos;
                try
                {
                    markerInfos = File.ReadAllBytes(_markerPath).ToObject<MarkersInfoForStore>();
                }
                catch (Exception)
                {
                    return;
                }
                SetStartAndEndTimeCodeRange(markerInfos.StartTimeCode, markerInfos.EndTimeCode);

                markerInfos.MarkersInfo.ForEach(i => AddMark(i.TimeCode, i.MarkerType, i.MarkerId, i.MarkerName, i.CreateModeType, i.Keywords, false));
            }
        }

        public TimeCode LiveMarkTimeCode
        {
            get => (TimeCode)_markerLiveInfo.HorizontalStartItem;
            set => _markerLiveInfo.HorizontalStartItem = value;
        }

        /// <summary>
        /// Null until a range has been accepted by InvokeSetTime.
        /// </summary>
        public TimeCode? StartTimeCode => _timeCodePointForColumn?.StartTimeCode;

        public TimeCode? EndTimeCode => _timeCodePointForColumn?.EndTimeCode;

        /// <summary>
        /// Null when the point's time has never been set.
        /// </summary>
        public TimeCode? ClipInTimeCode => ClipInfoToTimeCode(_clipInInfo);

        public TimeCode? ClipOutTimeCode => ClipInfoToTimeCode(_clipOutInfo);

        public TimeCode? ClipGardBandInTimeCode => ClipInfoToTimeCode(_clipGardBandInInfo);

        public TimeCode? ClipGardBandOutTimeCode => ClipInfoToTimeCode(_clipGardBandOutInfo);

        /// <summary>
        /// Set only by the four-argument SetStartAndEndTimeCodeRange.
        /// </summary>
        public TimeCode PlayStartTimeCode { get; set; }

        public TimeCode PlayEndTimeCode { get; set; }
        #endregion

        #region Private Functions

        /// <summary>
        /// Reads any clip point's time as a nullable TimeCode, despite the parameter name.
        /// </summary>
        private TimeCode? ClipInfoToTimeCode(ClipInOutInfo clipGardBandInInfo)
        {
            return (TimeCode?)clipGardBandInInfo.HorizontalStartItem;
        }

        public void DisabledZoom()
        {
            slider.IsEnabled = false;
        }

        public void EnabledZoom()
        {
            slider.IsEnabled = true;
        }

        /// <summary>
        /// Collapsed releases the grid's layout space. ShowHideArrow below uses Hidden instead,
        /// which keeps the space reserved. Both hide by default.
        /// </summary>
        public void ShowHideTimeSplit(bool isShow = false)
        {
            TimeStrokeGrid.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ShowHideArrow(bool isShow = false)
        {
            ArrowGrid.Visibility = isShow ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Shows exactly one of the two arrow boxes and makes their container visible.
        /// </summary>
        public void ShowLeftArrow()
        {
            LeftViewbox.Visibility = Visibility.Visible;
            RightViewbox.Visibility = Visibility.Collapsed;
            ArrowGrid.Visibility = Visibility.Visible;
        }

        public void ShowRightArrow()
        {
            LeftViewbox.Visibility = Visibility.Collapsed;
            RightViewbox.Visibility = Visibility.Visible;
            ArrowGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Evaluated again on every enumeration, so it always reflects the current collection.
        /// </summary>
        protected IEnumerable<MarkerInfo> MarkerInfos => ItemPointInfos.OfType<MarkerInfo>();

        /// <summary>
        /// Extension point for derived controls. The base version ignores isReset and only requests
        /// a redraw.
        /// </summary>
        protected virtual void UpdateAction(bool isReset)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Both ends are inclusive and only normal markers are returned.
        /// </summary>
        public List<MarkerInfo> GetNomalMarkerBtwTimeCode(TimeCode startTimeCode, TimeCode endTimeCode)
        {
            return GetNomalMarkers().Where(m => ((TimeCode)m.HorizontalStartItem) >= startTimeCode && ((TimeCode)m.HorizontalStartItem) <= endTimeCode).ToList();
        }

        /// <summary>
        /// Moves the marker in place and saves right away, so every update through UpdateOrAddMark
        /// rewrites the file.
        /// </summary>
        private void UpdateMarker(MarkerInfo mkr, TimeCode timeCode)
        {
            mkr.HorizontalStartItem = timeCode;
            LogWriter.Write(TraceEventType.Information, string.Format("MCRTimelineControl::UpdateMarker:{0}", mkr));

            SaveMarkers();
        }

        /// <summary>
        /// Half the zoom width before the end time. Dividing by 2.0 keeps odd widths exact: 45
        /// minutes gives 22.5 × 60 = 1350. Every value in _zooms gives a whole number, so the int
        /// cast loses nothing.
        /// </summary>
        private TimeCode CalcCenterTimeCodeFromZoom(TimeCode endTimeCode)
        {
            var span = new TimeCodeSpan(0, 0, (int)(_zoomValue / 2.0 * 60), 0, endTimeCode.Parity, endTimeCode.FrameRate);
            return endTimeCode.SubtractFields(span.TotalFields);
        }

        /// <summary>
        /// Integer division rounds toward zero. Example: 100 and 201 fields give a half of 50, so
        /// the centre is at field 150.
        /// </summary>
        private TimeCode CalcCenterTimeCodeFromStartEnd(TimeCode startTimeCode, TimeCode endTimeCode)
        {
            var halfFields = (endTimeCode.ToTotalFields() - startTimeCode.ToTotalFields()) / 2;
            return startTimeCode.AddFields(halfFields);
        }

        /// <summary>
        /// The slider value is truncated to an index into _zooms. Once a range exists, it is
        /// rebuilt with the current end kept fixed and the start moved to the new width.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _zoomValue = _zooms[(int)e.NewValue];

            if (timelineControl.ColumnItemSource != null)
            {
                SetEndTimeCodeRange(_timeCodePointForColumn.EndTimeCode);
            }
        }

        /// <summary>
        /// Stops first so the tick handles one click only, then clears Tag after raising the event.
        /// </summary>
        private void CheckMouseClickTimer_Tick(object sender, EventArgs e)
        {
            _checkMouseClickTimer.Stop();

            var markerInfo = (MarkerInfo)_checkMouseClickTimer.Tag;

            OnMarkerLeftButtonDownClick(new MarkerEventArgs((TimeCode)markerInfo.HorizontalStartItem, markerInfo.MarkerType, markerInfo.MarkerId, markerInfo.MarkerName));

            _checkMouseClickTimer.Tag = null;
        }

        /// <summary>
        /// Persists only normal markers plus the current visible range. Nothing is written until a
        /// range exists. Write failures go to ExceptionHandler.
        /// </summary>
        protected void SaveMarkers()
        {
            var markerInfos = GetNomalMarkers().Select((markerInfo) => new MarkerForStore
            {
                TimeCode = (TimeCode)markerInfo.HorizontalStartItem,
                MarkerType = markerInfo.MarkerType,
                MarkerId = markerInfo.MarkerId,
                MarkerName = markerInfo.MarkerName,
                CreateModeType = markerInfo.CreateModeType,
                Keywords = markerInfo.Keywords
            }).ToList();

            if(StartTimeCode != null)
            {
                if (EndTimeCode != null)
                {
                    var markerInfosStore = new MarkersInfoForStore(markerInfos, StartTimeCode.Value, EndTimeCode.Value);
                    try
                    {
                        IOHelper.WriteToFile(markerInfosStore.ToBytes(), _markerPath);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.ThrowException(ex);
                    }
                }
            }
        }

        private IEnumerable<MarkerInfo> GetNomalMarkers()
        {
            return MarkerInfos.Where(s => s.MarkerType == MarkerType.NormalMarker);
        }

        /// <summary>
        /// With the flag on, only CurrentTime markers pass among markers, so normal, storyboard and
        /// cache markers are hidden. Non-marker items such as clip points always pass.
        /// </summary>
        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            if (e.Item is MarkerInfo markerInfo)
            {
                if (FilterStoryBoardAndNormalMarkerType)
                {
                    if (markerInfo.MarkerType != MarkerType.CurrentTime)
                        e.Accepted = false;
                    else
                        e.Accepted = true;
                }
                else
                {
                    e.Accepted = true;

                }
            }
            else
            {
                e.Accepted = true;
            }
        }
        /// <summary>
        /// The setter refreshes the view so the filter runs again at once; changing the field alone
        /// would not update the display.
        /// </summary>
        public bool FilterStoryBoardAndNormalMarkerType
        {
            get
            {
                return _filterStoryBoardAndNormalMarkerType;
            }

            set
            {
                _filterStoryBoardAndNormalMarkerType = value;
                _collectionViewSource.View.Refresh();
            }
        }
        #endregion
        
        #region Event Handler

        private void OnMarkerLeftButtonDownClick(MarkerEventArgs e)
        {
            MarkerMouseLeftButtonDownClick?.Invoke(this, e);
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Defaults to Review.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(nameof(Mode), typeof(ModeType), typeof(MCRTimelineControl), new PropertyMetadata(ModeType.Review));

        public ModeType Mode
        {
            get => (ModeType)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        public static readonly DependencyProperty ClickKeywordCommandProperty = DependencyProperty.Register(nameof(ClickKeywordCommand), typeof(RelayCommand<MarkerInfo>), typeof(MCRTimelineControl), new PropertyMetadata(null));

        public RelayCommand<MarkerInfo> ClickKeywordCommand
        {
            get => (RelayCommand<MarkerInfo>)GetValue(ClickKeywordCommandProperty);
            set => SetValue(ClickKeywordCommandProperty, value);
        }

        /// <summary>
        /// A null parameter is ignored. The marker's keywords are copied into the event arguments.
        /// </summary>
        private void ClickKeywordCommandHandler(MarkerInfo obj)
        {
            if (obj == null)
            {
                return;
            }

            MarkerEventArgs markerEventArgs = new MarkerEventArgs((TimeCode)obj.HorizontalStartItem, obj.MarkerType, obj.MarkerId, obj.MarkerName)
            {
                Keywords = obj.Keywords
            };

            MarkerEvent?.Invoke(this, markerEventArgs);
        }

        public static readonly DependencyProperty ClickMarkerCommandProperty = DependencyProperty.Register(nameof(ClickMarkerCommand), typeof(RelayCommand<MarkerInfo>), typeof(MCRTimelineControl), new PropertyMetadata(null));

        public RelayCommand<MarkerInfo> ClickMarkerCommand
        {
            get => (RelayCommand<MarkerInfo>)GetValue(ClickMarkerCommandProperty);
            set => SetValue(ClickMarkerCommandProperty, value);
        }

        /// <summary>
        /// Virtual so derived controls can change what a marker click does. The base version raises
        /// ClickMarkerEvent with the marker's time, type, id, name and keywords.
        /// </summary>
        public virtual void ClickMarkerCommandHandler(MarkerInfo obj)
        {
            if (obj == null)
            {
                return;
            }

            MarkerEventArgs markerEventArgs = new MarkerEventArgs((TimeCode)obj.HorizontalStartItem, obj.MarkerType, obj.MarkerId, obj.MarkerName)
            {
                Keywords = obj.Keywords
            };

            ClickMarkerEvent?.Invoke(this, markerEventArgs);
        }

        /// <summary>
        /// Defaults to null until a collection is assigned.
        /// </summary>
        public static readonly DependencyProperty ClipBarItemsProperty = DependencyProperty.Register(nameof(ClipBarItems), typeof(ObservableCollection<Model.ClipBarItemInfo>), typeof(MCRTimelineControl), new PropertyMetadata(null));

        public ObservableCollection<Model.ClipBarItemInfo> ClipBarItems
        {
            get => (ObservableCollection<Model.ClipBarItemInfo>)GetValue(ClipBarItemsProperty);
            set => SetValue(ClipBarItemsProperty, value);
        }

        #endregion
    }
}
