/*
 * A Canvas-based timeline control whose dependency properties carry the bound state: frame rate,
 * the clip, mark, current-time and cache bars, click commands, play state, captions and position.
 * Marker loading turns each SuperMarker into a NormalMarker MarkerInfo. The merge rebuilds
 * ItemPointInfos from the retained items plus the new markers, then publishes that list as
 * MarkBarItems, rebuilds the sorted MarkerTimeCodes and redraws through PointRender. Clip in/out
 * points are replaced through UpdateClipInOutInfos. Arrow and time-split visibility calls are
 * forwarded to the scroll controls and the time scale. Clicks on a marker section route into the
 * virtual UpdateAction, which a derived control overrides.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.CommandWpf;
using Lib.Common.Time;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;
using Lib.Common.Event;
using Lib.LinXApi;
using Lib.Base;
using MultiCameraReview.Core.Run;
using Timeline;
using Panel = System.Windows.Controls.Panel;
using TimeRulerControl = TimelineCurve.TimeRulerControl;

namespace MCRTimeline
{
    /// <summary>
    /// 动态时间轴风格
    /// </summary>
    public partial class MCRTimelineControl : Canvas
    {
        /// <summary>
        /// Registered with a string type and read and written as string by FrameRate.
        /// </summary>
        public static readonly DependencyProperty FrameRateProperty = DependencyProperty.Register("FrameRate",
            typeof(string), typeof(MCRTimelineControl));

        /// <summary>
        /// Registered under the name "ClipBarItems", not "ClipInOutBarItems", so XAML bindings and
        /// the ClipBarItems wrapper must use that name.
        /// </summary>
        public static readonly DependencyProperty ClipInOutBarItemsProperty =
            DependencyProperty.Register("ClipBarItems", typeof(ObservableCollection<ItemPointInfo>),
                typeof(MCRTimelineControl));

        public static readonly DependencyProperty MarkBarItemsProperty = DependencyProperty.Register("MarkBarItems",
            typeof(ObservableCollection<ItemPointInfo>), typeof(MCRTimelineControl));

        public static readonly DependencyProperty CurrentTimeItemsProperty =
            DependencyProperty.Register("CurrentTimeItems", typeof(ObservableCollection<ItemPointInfo>),
                typeof(MCRTimelineControl));

        public static readonly DependencyProperty CacheItemsProperty = DependencyProperty.Register("CacheItems",
            typeof(ObservableCollection<ItemPointInfo>), typeof(MCRTimelineControl));

        public static readonly DependencyProperty IsMarkedCurPosProperty =
            DependencyProperty.Register("IsMarkedCurPos", typeof(bool), typeof(MCRTimelineControl));

        public static readonly DependencyProperty NextClipToolTipProperty =
            DependencyProperty.Register("NextClipToolTip", typeof(string), typeof(MCRTimelineControl));

        public static readonly DependencyProperty PreviousClipToolTipProperty =
            DependencyProperty.Register("PreviousClipToolTip", typeof(string), typeof(MCRTimelineControl));

        public static readonly DependencyProperty IsPlayingProperty =
            DependencyProperty.Register("IsPlaying", typeof(bool), typeof(MCRTimelineControl));

        /// <summary>
        /// No metadata is given, so the default is the enum's zero value and no callback runs when
        /// the value changes; the same holds for every property registered here.
        /// </summary>
        public static readonly DependencyProperty ReverseLightVisibilityProperty =
            DependencyProperty.Register("ReverseLightVisibility", typeof(Visibility), typeof(MCRTimelineControl));

        /// <summary>
        /// Registered as "LeftClickCommand", which is the name bindings must use even though the
        /// field is named LeftClickProperty; RightClickProperty below works the same way.
        /// </summary>
        public static readonly DependencyProperty LeftClickProperty = DependencyProperty.Register("LeftClickCommand",
            typeof(ICommand), typeof(MCRTimelineControl));

        public static readonly DependencyProperty RightClickProperty = DependencyProperty.Register("RightClickCommand",
            typeof(ICommand), typeof(MCRTimelineControl));

        public static readonly DependencyProperty UpOrRightSpeedProperty =
            DependencyProperty.Register("UpOrRightSpeed", typeof(double), typeof(MCRTimelineControl));

        public static readonly DependencyProperty ReverseTimeProperty = DependencyProperty.Register("ReverseTime",
            typeof(double), typeof(MCRTimelineControl));

        public static readonly DependencyProperty CaptionInfosProperty =
            DependencyProperty.Register("CaptionInfos", typeof(CaptionCollection), typeof(MCRTimelineControl));

        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position",
            typeof(Point1D), typeof(MCRTimelineControl));

        /// <summary>
        /// Plain backing lists for PlayTers, MarkTers and CurrentTimeTers; they live outside the
        /// dependency property system.
        /// </summary>
        private ObservableCollection<ItemPointInfo> _playTers = new ObservableCollection<ItemPointInfo>();
        private BitmapImage _backgroundImg;

        private ObservableCollection<ItemPointInfo> _markTers = new ObservableCollection<ItemPointInfo>();
        private ObservableCollection<ItemPointInfo> _currentTimeTers = new ObservableCollection<ItemPointInfo>();
        public double LastSpeedOrZoom;
        /// <summary>
        /// Written only through UpdatePlayTimeCode.
        /// </summary>
        private TimeCode _playStartTimeCode;
        private TimeCode _playEndTimeCode;
        /// <summary>
        /// Starts true from the constructor and is changed only through AllowRefreshCurrentTime.
        /// </summary>
        private bool _allowRefreshCurrentTime;
        /// <summary>
        /// Holds the last list passed to LoadMarker; the list reference is kept, not a copy.
        /// </summary>
        private List<SuperMarker> _markerList; 

        static MCRTimelineControl()
        {

        }

        public MCRTimelineControl()
        {
            // Commands are created before any binding can read ClickMarkerCommand or
            // ClickMarkerSectionCommand, so bound controls never receive null.
            InitializeCommand();
            _allowRefreshCurrentTime = true;
        }

        #region New
        /// <summary>
        /// A plain CLR property with no change notification, so swapping in a new collection is not
        /// seen by existing bindings; MarkTers and CurrentTimeTers behave the same way.
        /// </summary>
        public ObservableCollection<ItemPointInfo> PlayTers
        {
            get { return _playTers; }
            set
            {
                _playTers = value;
            }
        }

        public ObservableCollection<ItemPointInfo> MarkTers
        {
            get { return _markTers; }
            set
            {
                _markTers = value;
            }
        }

        public ObservableCollection<ItemPointInfo> CurrentTimeTers
        {
            get { return _currentTimeTers; }
            set
            {
                _currentTimeTers = value;
            }
        }

        public bool AllowRefreshCurrentTime
        {
            get { return _allowRefreshCurrentTime; }
            set
            {
                _allowRefreshCurrentTime = value;
            }
        }

        public string FrameRate
        {
            get { return (string) GetValue(FrameRateProperty); }
            set { SetValue(FrameRateProperty, value); }
        }

        #endregion
        #region Depens
        /// <summary>
        /// Backed by a field rather than a dependency property, so bindings update only through
        /// OnPropertyChanged, and the string must match the property name.
        /// </summary>
        public BitmapImage BackgroundImg
        {
            get { return _backgroundImg; }
            set
            {
                _backgroundImg = value;
                OnPropertyChanged("BackgroundImg");
            }
        }

        /// <summary>
        /// Assigned the ItemPointInfos list by UpdateClipInOutInfos; the derived control's
        /// BrowsingEE sets it to null.
        /// </summary>
        public ObservableCollection<ItemPointInfo> ClipBarItems
        {
            get { return (ObservableCollection<ItemPointInfo>) GetValue(ClipInOutBarItemsProperty); }
            set { SetValue(ClipInOutBarItemsProperty, value); }
        }

        /// <summary>
        /// MergeMarker points this at the ItemPointInfos instance itself, and the public
        /// MergeMarker reads it back into ItemPointInfos.
        /// </summary>
        public ObservableCollection<ItemPointInfo> MarkBarItems
        {
            get { return (ObservableCollection<ItemPointInfo>) GetValue(MarkBarItemsProperty); }
            set { SetValue(MarkBarItemsProperty, value); }
        }

        public ObservableCollection<ItemPointInfo> CurrentTimeItems
        {
            get { return (ObservableCollection<ItemPointInfo>) GetValue(CurrentTimeItemsProperty); }
            set { SetValue(CurrentTimeItemsProperty, value); }
        }

        public ObservableCollection<ItemPointInfo> CacheItems
        {
            get { return (ObservableCollection<ItemPointInfo>) GetValue(CacheItemsProperty); }
            set { SetValue(CacheItemsProperty, value); }
        }

        /// <summary>
        /// True when some item sits exactly at CurrentTimeCode and is a NormalMarker; LoadMarker
        /// and the public MergeMarker recompute it.
        /// </summary>
        public bool IsMarkedCurPos
        {
            get { return (bool) GetValue(IsMarkedCurPosProperty); }
            set { SetValue(IsMarkedCurPosProperty, value); }
        }

        public string NextClipToolTip
        {
            get { return (string) GetValue(NextClipToolTipProperty); }
            set { SetValue(NextClipToolTipProperty, value); }
        }

        public string PreviousClipToolTip
        {
            get { return (string) GetValue(PreviousClipToolTipProperty); }
            set { SetValue(PreviousClipToolTipProperty, value); }
        }

        public ICommand LeftClickCommand
        {
            get { return (ICommand) GetValue(LeftClickProperty); }
            set { SetValue(LeftClickProperty, value); }
        }

        public ICommand RightClickCommand
        {
            get { return (ICommand) GetValue(RightClickProperty); }
            set { SetValue(RightClickProperty, value); }
        }

        /// <summary>
        /// Bound marker-click command; its handler is virtual, so the mode control's override runs
        /// when a marker is clicked.
        /// </summary>
        public RelayCommand<MarkerInfo> ClickMarkerCommand { get; set; }

        public RelayCommand ClickMarkerSectionCommand { get; set; }
        /// <summary>
        ///     播放状态
        /// </summary>
        public bool IsPlaying
        {
            get { return (bool) GetValue(IsPlayingProperty); }
            set { SetValue(IsPlayingProperty, value); }
        }

        public Visibility ReverseLightVisibility
        {
            get { return (Visibility) GetValue(ReverseLightVisibilityProperty); }
            set { SetValue(ReverseLightVisibilityProperty, value); }
        }

        public double UpOrRightSpeed
        {
            get { return (double) GetValue(UpOrRightSpeedProperty); }
            set { SetValue(UpOrRightSpeedProperty, value); }
        }

        public double ReverseTime
        {
            get { return (double) GetValue(ReverseTimeProperty); }
            set { SetValue(ReverseTimeProperty, value); }
        }

        public CaptionCollection CaptionInfos
        {
            get { return (CaptionCollection) GetValue(CaptionInfosProperty); }
            set { SetValue(CaptionInfosProperty, value); }
        }

        public Point1D Position
        {
            get { return (Point1D)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        #endregion Depens

        /// <summary>
        /// Builds NormalMarker points from the list and merges them in. Any normal marker loaded
        /// earlier is dropped by the merge rather than duplicated.
        /// </summary>
        public void LoadMarker(List<SuperMarker> markerList)
        {
            _markerList= markerList;
            // This check runs on the items as they stand before the new markers merge in; the
            // public MergeMarker repeats it afterwards.
            var currentPosMarkerInfo =
                ItemPointInfos.FirstOrDefault(
                    o =>
                        o.LastPosition is TimeCode
                        && (TimeCode) (o.LastPosition) == CurrentTimeCode
                        && (o as MarkerInfo)?.MarkerType == MarkerType.NormalMarker);
            IsMarkedCurPos = currentPosMarkerInfo != null;

            List<MarkerInfo> tmpMarkerInfos = new List<MarkerInfo>();
            
            foreach (var superMarker in markerList)
            {

                // Key is passed as the keyword argument. The point is created with the control's
                // current ModeType as its creation mode.
                MarkerInfo markerInfo = new MarkerInfo(MarkerType.NormalMarker, ModeType, superMarker.ID, superMarker.Key);
                // Both positions get the marker's time code: LastPosition is what the
                // current-position checks compare, and HorizontalStartItem is what SaveMarkers
                // casts to TimeCode.
                markerInfo.LastPosition = superMarker.TimeCode;
                markerInfo.HorizontalStartItem = superMarker.TimeCode;
                markerInfo.MarkerName = superMarker.Name;
                tmpMarkerInfos.Add(markerInfo);

            }

            // The list is cast to the base type because the merge takes ItemPointInfo items.
            MergeMarker(tmpMarkerInfos.Cast<ItemPointInfo>().ToList());

            LogWriter.Write(System.Diagnostics.TraceEventType.Verbose
                    ,
                    string.Format(@"MCRTimelineControl::LoadMarker Loading Cue : {0}", tmpMarkerInfos.Count));

        }

        /// <summary>
        /// Takes three snapshots first: items whose TypeFields is 4, items whose TypeFields is 0,
        /// and gardband in/out clip points. It then clears the list, so old markers and plain clip
        /// in/out points vanish. It re-adds the TypeFields 4 items and the new points, and finally
        /// puts the gardband points back.
        /// </summary>
        private void MergeMarker(List<ItemPointInfo> backupPoint)
        {

            var newItemPointInfos = ItemPointInfos.Where(o => o.TypeFields == 4).ToList();
            var newClipGardInfos = ItemPointInfos.Where(o => o.TypeFields == 0).ToList();

            //第一次取出来直接讲clip 的garband 加入

            var newInOutTer = ItemPointInfos.Where(o =>
            {
                var clipInOutInfo = o as ClipInOutInfo;
                if (clipInOutInfo != null)
                {
                    return (clipInOutInfo.ClipMarkType == ClipMarkType.GardbandIn ||
                            clipInOutInfo.ClipMarkType == ClipMarkType.GardbandOut);
                }
                return false;
            }).ToList();
            // The snapshots above are materialized with ToList, so clearing the list does not
            // empty them.
            ItemPointInfos.Clear();
            ItemPointInfos.AddRange(newItemPointInfos);
            ItemPointInfos.AddRange(backupPoint);

            // Outside clip mode, each gardband point removes any clip point of the same mark type
            // before it is re-added, so at most one of each type survives. In clip mode, a
            // gardband point is skipped when the TypeFields 0 snapshot already holds that mark
            // type.
            var isClipMode = BrowseMode == BrowseModeType.Clip;
            // A deferred projection over the fixed snapshot list, re-enumerated by each Any call
            // in the loop.
            var newClipGardInfosCastedTo = newClipGardInfos.Select(x => x as ClipInOutInfo);
            foreach (var item in newInOutTer)
            {
                var clipInOutInfo = item as ClipInOutInfo;
                if (clipInOutInfo != null)
                {
                    var clipMarkType = clipInOutInfo.ClipMarkType;
                    // remove old InOut points to avoid duplicates.
                    if (!isClipMode)
                    {
                        ItemPointInfos.RemoveAll(x => x is ClipInOutInfo && ((ClipInOutInfo)x).ClipMarkType == clipMarkType);
                    }

                    if (isClipMode && newClipGardInfosCastedTo.Any(x => x.ClipMarkType == clipMarkType))
                    {
                        continue;
                    }
                    ItemPointInfos.Add(item);
                }
            }

            // Publishing happens before SaveMarkers and the redraw, so MarkerTimeCodes and the
            // rendered points come from the final merged list.
            MarkBarItems = ItemPointInfos;
            SaveMarkers();
            PointRender.Refresh(ItemPointInfos);
        }
        /// <summary>
        /// Does nothing in clip mode. Otherwise it loads and merges the markers, then re-evaluates
        /// IsMarkedCurPos against the merged list so the flag reflects the new markers.
        /// </summary>
        public void MergeMarker(List<SuperMarker> markerList)
        {
            if (BrowseMode != BrowseModeType.Clip)
            {
                LoadMarker(markerList);
                var currentPosMarkerInfo =
                    ItemPointInfos.FirstOrDefault(
                        o =>
                            o.LastPosition is TimeCode
                            && (TimeCode) (o.LastPosition) == CurrentTimeCode
                            && (o as MarkerInfo)?.MarkerType == MarkerType.NormalMarker);

                IsMarkedCurPos = currentPosMarkerInfo != null;
                // Reassigns the instance that the private MergeMarker stored in MarkBarItems.
                ItemPointInfos = MarkBarItems;
                LogWriter.Write(System.Diagnostics.TraceEventType.Verbose, string.Format(@"MCRTimelineControl::MergeMarker Marker Count : {0}", ItemPointInfos.Count));
                SaveMarkers();
                PointRender.Refresh(ItemPointInfos);
            }
        }
        /// <summary>
        /// Rebuilds MarkerTimeCodes from scratch in ascending order; for example, starts of 10s, 2s
        /// and 5s become 2s, 5s, 10s. Every item's HorizontalStartItem must hold a TimeCode, or the
        /// cast throws InvalidCastException.
        /// </summary>
        public void SaveMarkers()
        {
            MarkerTimeCodes.Clear();
            MarkerTimeCodes.AddRange(ItemPointInfos.Select(o => (TimeCode) o.HorizontalStartItem));
            MarkerTimeCodes.Sort();
        }

        /// <summary>
        /// The horizontal and point scroll controls are always switched together, so their arrows
        /// stay in step; the two Show methods below do the same.
        /// </summary>
        public void ShowHideArrow(bool isShow)
        {
            HorizontalScrollControl.ShowHideArrow(isShow);
            PointScrollControl.ShowHideArrow(isShow);
        }

        public void ShowRightArrow()
        {
            HorizontalScrollControl.ShowRightArrow();
            PointScrollControl.ShowRightArrow();
        }

        public void ShowLeftArrow()
        {
            HorizontalScrollControl.ShowLeftArrow();
            PointScrollControl.ShowLeftArrow();
        }

        /// <summary>
        /// Affects the time scale viewer and the horizontal scroll control only, not the point
        /// scroll control.
        /// </summary>
        public void ShowHideTimeSplit(bool isShow)
        {
            TimeScaleViewer.ShowHideTimeSplit(isShow);
            HorizontalScrollControl.ShowHideTimeSplit(isShow);
        }

        private void InitializeCommand()
        {
            //点击标记的命令事件
            ClickMarkerCommand = new RelayCommand<MarkerInfo>(ClickMarkerCommandHandler);
            //点击标记部分的命令事件
            ClickMarkerSectionCommand = new RelayCommand(ClickMarkerSectionCommandHandler);
        }

        /// <summary>
        /// Virtual so MCRTimelineModeControl can replace it with a jump to the clicked marker's
        /// time.
        /// </summary>
        public virtual void ClickMarkerCommandHandler(MarkerInfo markerInfo)
        {
            if (markerInfo != null)
            {
                TimeCode timeCode = (TimeCode) markerInfo.HorizontalStartItem;
            }
        }

        /// <summary>
        /// First removes every ClipInOutInfo, gardband points included, whatever the arguments are.
        /// Each snapshot item removes all points of its own mark type. New in/out points are added
        /// only when clipBar has items and the view model is present; only then is ClipBarItems
        /// reassigned.
        /// </summary>
        public void UpdateClipInOutInfos(ObservableCollection<ClipBarItemInfo> clipBar, MarkerViewModel markerViewModel)
        {
            //clip唯一性 remove之前的item
            foreach (var item in ItemPointInfos
                .Where(o => o is ClipInOutInfo)
                .ToList())
            {
                var clipInOutInfo = item as ClipInOutInfo;

                if (clipInOutInfo != null)
                {
                    var clipMarkType = clipInOutInfo.ClipMarkType;
                    ItemPointInfos.RemoveAll(x => x is ClipInOutInfo && ((ClipInOutInfo)x).ClipMarkType == clipMarkType);
                }
            }


            // Each bound is added on its own, so a view model with only an in time yields only a
            // ClipIn point.
            if (clipBar.Any() && markerViewModel != null)
            {
                if (markerViewModel.ClipInTimeCode != null)
                {
                    var startTimecode = markerViewModel.ClipInTimeCode.Value;
                    AddClipIn(startTimecode);
                }

                if (markerViewModel.ClipOutTimeCode != null)
                {
                    var endTimecode =  markerViewModel.ClipOutTimeCode.Value;
                    AddClipOut(endTimecode);
                }
                ClipBarItems = ItemPointInfos;
            }
        }

        /// <summary>
        /// A section click always takes the reset path of UpdateAction.
        /// </summary>
        private void ClickMarkerSectionCommandHandler()
        {
            UpdateAction(true);
        }

        /// <summary>
        /// Empty in the base class; the mode control overrides it to recompute the visible clip
        /// window.
        /// </summary>
        protected virtual void UpdateAction(bool isReset)
        {

        }

        /// <summary>
        /// Only stores the two time codes; nothing is redrawn here.
        /// </summary>
        public void UpdatePlayTimeCode(TimeCode playStartTime, TimeCode playEndTime)
        {
            _playStartTimeCode = playStartTime;
            _playEndTimeCode = playEndTime;
        }

        /// <summary>
        /// Writes through the UpOrRightSpeed dependency property, so bindings to it see the new
        /// zoom.
        /// </summary>
        public void UpdateClipZoom(double zoom)
        {
            UpOrRightSpeed = zoom;
        }
    }
}
