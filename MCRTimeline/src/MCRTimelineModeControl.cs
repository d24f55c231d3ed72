/*
 * Adds browse modes (EE, Train, GTC and Clip) to the timeline control by swapping the
 * _timelineMode object. Each new mode object receives this control and UpdateAction, and time
 * changes from SetTimeLine go to the active mode after CurrentTimeCode is recorded. Clip mode is
 * sticky: BrowsingTrain, BrowsingGTC and AddMark do nothing while BrowseMode is Clip, and
 * BrowsingEE is the shown way back. Mode switches clear clip in/out and gardband points, and the
 * Browsing methods lock on the instance through MethodImplOptions.Synchronized. Events report cue
 * navigation, running past the first or last cue, and boundaries forwarded from clip mode.
 */
using Lib.Base;
using Lib.Common.Time;
using Lib.LinXApi;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MCRTimeline
{
    public class MCRTimelineModeControl : MCRTimelineControl
    {
        #region public event
        /// <summary>
        /// Re-raised from the active ClipTimelineMode's own ArriveAtBoundary event.
        /// </summary>
        public event EventHandler<TimeLineCurrentTimeEventArgs> ArriveAtBoundary;

        protected virtual void OnArriveAtBoundary(TimeLineCurrentTimeEventArgs e)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a NullReferenceException; the other raisers follow the same
            // pattern.
            var handler = ArriveAtBoundary;
            if (handler != null) handler(this, e);
        }


        /// <summary>
        /// Raised by BrowsingGTC with GTCType.None, which is the path a marker click takes.
        /// </summary>
        public event EventHandler<MarkerEventArgs> GoToNormal;

        protected virtual void OnGoToNormal(MarkerEventArgs e)
        {
            var handler = GoToNormal;
            if (handler != null) handler(this, e);
        }


        public event EventHandler<MarkerEventArgs> NextCue;

        protected virtual void OnNextCue(MarkerEventArgs e)
        {
            var handler = NextCue;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<MarkerEventArgs> PreviousCue;

        protected virtual void OnPreviousCue(MarkerEventArgs e)
        {
            var handler = PreviousCue;
            if (handler != null) handler(this, e);
        }


        /// <summary>
        /// Raised when NextCue navigation finds no later mark; OutFirstCue is the matching case for
        /// PreviousCue.
        /// </summary>
        public event EventHandler OutLastCue;

        protected virtual void OnOutLastCue()
        {
            var handler = OutLastCue;
            if (handler != null) handler(this, EventArgs.Empty);
        }


        public event EventHandler OutFirstCue;

        protected virtual void OnOutFirstCue()
        {
            var handler = OutFirstCue;
            if (handler != null) handler(this, EventArgs.Empty);
        }


        #endregion public event
        public static readonly DependencyProperty BrowseModeProperty = DependencyProperty.Register("BrowseMode",
            typeof(BrowseModeType), typeof(MCRTimelineModeControl));

        /// <summary>
        ///     模式转换默认为EE
        /// </summary>
        private TimelineMode _timelineMode;

        /// <summary>
        /// The mode object starts as EE, but the BrowseMode property is not set here, so it keeps
        /// its registered default until a Browsing method runs.
        /// </summary>
        public MCRTimelineModeControl()
        {
            _timelineMode = new EETimelineMode(this, UpdateAction);
        }
        /// <summary>
        /// 查找类型
        /// </summary>
        public BrowseModeType BrowseMode
        {
            get { return (BrowseModeType)GetValue(BrowseModeProperty); }
            set { SetValue(BrowseModeProperty, value); }
        }
        /// <summary>
        /// 当前时间
        /// </summary>
        public TimeCode? CurrentTimeCode { get; private set; }

        /// <summary>
        /// Ignored in clip mode; otherwise it clears clip points and switches to the Train mode
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void BrowsingTrain(bool isPause)
        {
            if (BrowseMode != BrowseModeType.Clip)
            {
                RemoveInOut();
                FilterStoryBoardAndNormalMarkerType = false;
                _timelineMode = new TrainTimelineMode(this, UpdateAction);
                BrowseMode = BrowseModeType.Train;
            }
        }
        /// <summary>
        /// The GTC mode object is installed before the switch runs, so the SetTimeCode calls below
        /// go to the new mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void BrowsingGTC(GTCType gtcType, MarkerEventArgs eventArgs, ModeType currentModeType)
        {
            if (BrowseMode == BrowseModeType.Clip)
            {
                return;
            }

            RemoveInOut();
            BrowseMode = BrowseModeType.GTC;
            FilterStoryBoardAndNormalMarkerType = false;
            var gtcTimelineMode = new GTCTimelineMode(this, gtcType, UpdateAction);
            _timelineMode = gtcTimelineMode;
            switch (gtcType)
            {
                    #region GTCType类型检察

                // Only raises GoToNormal with the caller's arguments; the mode is still switched
                // to GTC.
                case GTCType.None:
                    OnGoToNormal(eventArgs);
                    break;

                case GTCType.Current:
                    break;

                // The next mark is looked up from LiveMarkTimeCode and the given mode type. When
                // one exists, the mode seeks there with OperateType.Play and then NextCue is
                // raised; otherwise OutLastCue is raised.
                case GTCType.NextCue:
                    var nextMark = GetNextMark(LiveMarkTimeCode, currentModeType);
                    if (nextMark != null)
                    {
                        var timeCode = (TimeCode)nextMark.HorizontalStartItem;
                        _timelineMode.SetTimeCode(timeCode, OperateType.Play);
                        OnNextCue(new MarkerEventArgs(timeCode, nextMark.MarkerType, nextMark.MarkerId,
                            nextMark.MarkerName));
                    }
                    else
                    {
                        OnOutLastCue();
                    }
                    break;

                // Mirrors NextCue: it seeks to the previous cue and raises PreviousCue, or raises
                // OutFirstCue when there is none.
                case GTCType.PreviousCue:
                    var previousCue = GetPreviousCue(LiveMarkTimeCode, currentModeType);
                    if (previousCue != null)
                    {
                        var timeCode = (TimeCode)previousCue.HorizontalStartItem;
                        _timelineMode.SetTimeCode(timeCode, OperateType.Play);
                        OnPreviousCue(new MarkerEventArgs(timeCode, previousCue.MarkerType, previousCue.MarkerId,
                            previousCue.MarkerName));
                    }
                    else
                    {
                        OnOutFirstCue();
                    }
                    break;

                    #endregion GTCType类型检察
            }
        }

        /// <summary>
        /// Runs in any mode, including Clip, so it is how clip mode is left. The old mode's player
        /// state is cleared before that mode is replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void BrowsingEE()
        {

            ResetPlayerState();

            RemoveInOut();
            FilterStoryBoardAndNormalMarkerType = false;
            _timelineMode = new EETimelineMode(this, UpdateAction);
            BrowseMode = BrowseModeType.EE;
            EnabledZoom();
            ShowHideArrow(false);
            ShowHideTimeSplit(false);
            // Hides the clip bar and drops its items, undoing the clip display that BrowsingClip
            // set up.
            ClipBar.Visibility = Visibility.Collapsed;
            ClipBarItems = null;
        }


        private void ResetPlayerState()
        {
            if (_timelineMode != null)
            {
                _timelineMode.ClearPlayerState();
            }
        }


        /// <summary>
        /// The play range is stored first; the reset path of UpdateAction later reads it back. Clip
        /// points are added only after the visible range is set, and the gardband points go in
        /// after in/out. Zoom is disabled and the time split shown for the whole time the control
        /// is in clip mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void BrowsingClip(TimeCode startTime, TimeCode endTime, TimeCode gardbandStartTimeCode, TimeCode gardBandEndTimeCode)
        {
            PlayStartTimeCode = startTime;
            PlayEndTimeCode = endTime;
            RemoveInOut();
            BrowseMode = BrowseModeType.Clip;
            // 对标记 类型过滤
            FilterStoryBoardAndNormalMarkerType = true;
            _timelineMode = new ClipTimelineMode(this, UpdateAction);
            ((ClipTimelineMode)_timelineMode).ArriveAtBoundary += MCRTimelineModeControl_ArriveAtBoundary;
            SetStartAndEndTimeCodeRange(startTime, endTime);
            AddClipIn(startTime);
            AddClipOut(endTime);
            AddClipGardBandOut(gardBandEndTimeCode);
            AddClipGardBandIn(gardbandStartTimeCode);
            DisabledZoom();
            ShowHideTimeSplit(true);
            ShowHideArrow(false);
        }

        /// <summary>
        /// With isReset, the window snaps back to the stored play range and in/out are re-added.
        /// Otherwise the window keeps the clip's length, out minus in, and needs both clip bounds
        /// and both range ends. If the current time is at or before In and a gardband-in exists,
        /// the window starts at whichever is later, the gardband-in or the current time. If it is
        /// at or after Out, the window ends at whichever is earlier, the gardband-out or the
        /// current time. In any other case the range is kept.
        /// </summary>
        protected override void UpdateAction(bool isReset)
        {
            var playStartTime = PlayStartTimeCode;
            var playEndTime = PlayEndTimeCode;
            _timelineMode.TimelineControl.ShowHideArrow(false);

            #region 是否需要计算

            if (!isReset)
            {
                if (!ClipOutTimeCode.HasValue || !ClipInTimeCode.HasValue)
                {
                    return;
                }
                var clipFields = ClipOutTimeCode.Value.ToTotalFields() - ClipInTimeCode.Value.ToTotalFields();
                if (!StartTimeCode.HasValue || !EndTimeCode.HasValue)
                {
                    return;
                }
                var sTimecode = StartTimeCode.Value;
                var eTimecode = EndTimeCode.Value;

                if (CurrentTimeCode.HasValue && CurrentTimeCode.Value.ToTotalFields() <= ClipInTimeCode.Value.ToTotalFields())
                {
                    if (ClipGardBandInTimeCode.HasValue)
                    {
                        // Example: In 1000, Out 1500, gardband-in 800 gives a length of 500.
                        // Current 900 gives drun 100 and a window of 900 to 1400; current 700
                        // gives drun -200 and a window of 800 to 1300.
                        var drun = CurrentTimeCode.Value.ToTotalFields() - ClipGardBandInTimeCode.Value.ToTotalFields();
                        LogWriter.Write(System.Diagnostics.TraceEventType.Verbose, string.Format(@"MCRTimelineModeControl::UpdateAction Garband > IN - dru : {0} - Timecode : {1} - ClipGardBandInTimeCode : {2}", drun, CurrentTimeCode, ClipGardBandInTimeCode.Value));
                        if (drun <= 0)
                        {
                            sTimecode = ClipGardBandInTimeCode.Value;
                            eTimecode = ClipGardBandInTimeCode.Value.AddFields(clipFields);
                        }
                        else
                        {
                            sTimecode = CurrentTimeCode.Value;
                            eTimecode = CurrentTimeCode.Value.AddFields(clipFields);
                        }
                    }
                }
                else if (CurrentTimeCode.HasValue && CurrentTimeCode.Value.ToTotalFields() >= ClipOutTimeCode.Value.ToTotalFields())
                {
                    if (ClipGardBandOutTimeCode.HasValue)
                    {
                        // Example: Out 1500, In 1000, gardband-out 1700. Current 1600 gives drun
                        // -100 and a window of 1100 to 1600; current 1800 gives drun 100 and a
                        // window of 1200 to 1700.
                        var drun = CurrentTimeCode.Value.ToTotalFields() - ClipGardBandOutTimeCode.Value.ToTotalFields();
                        LogWriter.Write(System.Diagnostics.TraceEventType.Verbose, string.Format(@"MCRTimelineModeControl::UpdateAction Garband > OUT - dru : {0} - Timecode : {1} - ClipGardBandOutTimeCode : {2}", drun, CurrentTimeCode, ClipGardBandOutTimeCode.Value));
                        if (drun <= 0)
                        {
                            sTimecode = CurrentTimeCode.Value.SubtractFields(clipFields);
                            eTimecode = CurrentTimeCode.Value;
                        }
                        else
                        {
                            sTimecode = ClipGardBandOutTimeCode.Value.SubtractFields(clipFields);
                            eTimecode = ClipGardBandOutTimeCode.Value;
                        }
                    }
                }
                SetStartAndEndTimeCodeRange(sTimecode, eTimecode);
                // Slack in fields equals the window length times the margin-to-width ratio,
                // rounded up. With a window of 500 fields, a 50-pixel margin and a width of 1000,
                // val is 25.
                var val = Math.Ceiling((eTimecode.ToTotalFields() - sTimecode.ToTotalFields()) * ArrawFields());
                if (((ClipInTimeCode.Value.ToTotalFields() <= eTimecode.ToTotalFields()) || (ClipInTimeCode.Value.ToTotalFields() >= sTimecode.ToTotalFields())) ||
                    (ClipOutTimeCode.Value.ToTotalFields() <= eTimecode.ToTotalFields() || ClipOutTimeCode.Value.ToTotalFields() >= sTimecode.ToTotalFields()))
                {
                    _timelineMode.TimelineControl.ShowHideArrow(false);
                }

                // The right arrow appears only when the clip start lies more than val fields past
                // the window end; the left arrow below is the mirror case.
                if (ClipInTimeCode.Value.ToTotalFields() > eTimecode.ToTotalFields() + val)
                {

                    _timelineMode.TimelineControl.ShowRightArrow();
                }

                if (ClipOutTimeCode.Value.ToTotalFields() < sTimecode.ToTotalFields() - val)
                {
                    _timelineMode.TimelineControl.ShowLeftArrow();
                }
            }
            else
            {
                SetStartAndEndTimeCodeRange(playStartTime, playEndTime);
                AddClipIn(playStartTime);
                AddClipOut(playEndTime);
            }
            #endregion
        }

        /// <summary>
        /// Returns the left margin as a fraction of the inner timeline's width. Before layout
        /// ActualWidth is 0, so the result is Infinity, or NaN when the margin is 0 as well.
        /// </summary>
        private double ArrawFields()
        {
            var width = _timelineMode.TimelineControl.timelineControl.ActualWidth;
            return _timelineMode.TimelineControl.timelineControl.Margin.Left / width;
        }

        private void MCRTimelineModeControl_ArriveAtBoundary(object sender, TimeLineCurrentTimeEventArgs e)
        {
            // Forwards a new args object that copies the three values, so handlers see this
            // control as the sender.
            OnArriveAtBoundary(new TimeLineCurrentTimeEventArgs(e.TimeCode, e.TimePostionType, e.TimeBoxChangeType));
        }

        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="currentTimeCode"></param>
        /// <param name="isFromPlayer"></param>
        public void SetTimeLine(TimeCode currentTimeCode, OperateType isFromPlayer)
        {
            //set current time
            CurrentTimeCode = currentTimeCode;
            // CurrentTimeCode is recorded before forwarding, because UpdateAction,
            // DeleteCurrentCue and the marker checks read it.
            _timelineMode.SetTimeCode(currentTimeCode, isFromPlayer);
        }

        /// <summary>
        /// 增加一个标记
        /// </summary>
        public void AddMark(TimeCode timeCode, MarkerType markerType, string markerId, string markerName, ModeType modeType, string[] markerKwds)
        {
            // Ignored in clip mode; otherwise it forwards to the wider overload with true as the
            // final argument.
            if (BrowseMode != BrowseModeType.Clip)
            {
                AddMark(timeCode, markerType, markerId, markerName, modeType, markerKwds, true);
            }
        }


        /// <summary>
        /// The clip bound is updated first, then the active mode's player state is cleared;
        /// UpdateClipOut does the same.
        /// </summary>
        public override void UpdateClipIn(TimeCode timeCode)
        {
            base.UpdateClipIn(timeCode);
            _timelineMode.ClearPlayerState();
        }

        public override void UpdateClipOut(TimeCode timeCode)
        {
            base.UpdateClipOut(timeCode);
            _timelineMode.ClearPlayerState();
        }

        /// <summary>
        /// 点击标记回调
        /// </summary>
        /// <param name="obj"></param>
        public override void ClickMarkerCommandHandler(MarkerInfo obj)
        {
            // Jumps through the GTC None path with LiveRec, so GoToNormal is raised with the
            // marker's details. Because BrowsingGTC returns early in clip mode, marker clicks do
            // nothing there.
            if (obj != null)
            {
                var timeCode = (TimeCode)obj.HorizontalStartItem;
                BrowsingGTC(GTCType.None, new MarkerEventArgs(timeCode, obj.MarkerType, obj.MarkerId, obj.MarkerName),
                    ModeType.LiveRec);
            }
        }
        /// <summary>
        /// 删除当前marker点
        /// </summary>
        /// <param name="modeType"></param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void DeleteCurrentCue(ModeType modeType)
        {
            // Removes only the NormalMarker points whose start equals CurrentTimeCode exactly,
            // then rebuilds MarkerTimeCodes. It does nothing when the list is empty or no current
            // time has been set.
            if (ItemPointInfos.Any())
            {
                if (CurrentTimeCode != null)
                {
                    ItemPointInfos.RemoveAll(
                        o =>
                            (TimeCode)o.HorizontalStartItem == CurrentTimeCode.Value
                            && (o as MarkerInfo).MarkerType == MarkerType.NormalMarker);

                    SaveMarkers();
                }
            }
        }

        /// <summary>
        /// Clears all four kinds of clip point; every mode switch calls it.
        /// </summary>
        private void RemoveInOut()
        {
            RemoveClipIn();
            RemoveClipOut();
            RemoveClipGardBandIn();
            RemoveClipGardBandOut();
        }
    }
}
