/*
 * Places the timeline's live mark for each incoming clip timecode on the UI thread, and decides by
 * zone whether to raise ArriveAtBoundary. InvokeSetTimeCode substitutes the play start or end for
 * a null guard-band bound, then switches on the zone returned by
 * TimeCodeExtensions.GetTimeLineZone. Boundary zones go through SetTimeLineTc, which sets the
 * mark, raises the event and runs the guard-band delegate. Interior zones go through
 * SetTimeLineTcWithoutNotify, which only sets the mark.
 */
using System;
using Lib.Common.Time;
using MCRTimeline.Extensions;
using System.Diagnostics;
using MultiCameraReview.Core.Helper;
using Lib.Base;

namespace MCRTimeline
{
    public class ClipTimelineMode : TimelineMode
    {
        public ClipTimelineMode(MCRTimelineControl timelineControl, Action<bool> udateGardBandAreaAction) : base(timelineControl, udateGardBandAreaAction)
        {
        }

        /// <summary>
        /// Raised after LiveMarkTimeCode is updated, so handlers see the new mark.
        /// </summary>
        public event EventHandler<TimeLineCurrentTimeEventArgs> ArriveAtBoundary;

        protected virtual void OnArriveAtBoundary(TimeLineCurrentTimeEventArgs e)
        {
            EventHandler<TimeLineCurrentTimeEventArgs> handler = ArriveAtBoundary;
            if (handler != null) handler(this, e);
        }

        public override void SetTimeCode(TimeCode timeCode, OperateType isFrameChange)
        {
            // The lambda reads the play range and guard-band bounds from the control when it runs
            // on the UI thread, not when SetTimeCode is called.
            DispatcherHelper.InvokeOnUi(() => InvokeSetTimeCode(timeCode, TimelineControl.PlayStartTimeCode, TimelineControl.PlayEndTimeCode, TimelineControl.ClipGardBandInTimeCode, TimelineControl.ClipGardBandOutTimeCode, isFrameChange)); 
		}

		/// <summary>
		/// Only the ShortIn case reads or writes this, so reaching the same ShortIn timecode twice
		/// moves the mark without a second event.
		/// </summary>
		private TimeCode _lasPositionSet;
		private void InvokeSetTimeCode(TimeCode currTc, TimeCode playStartTc, TimeCode playEndTc, TimeCode? clipGardBandInTc, TimeCode? clipGardBandOutTc, OperateType operateType)
        {
			LogWriter.Write(TraceEventType.Information, string.Format("ClipTimelineMode::{0} - {1}, {2}, {3}, {4}, {5}, {6}",
					currTc, TimelineControl.LiveMarkTimeCode, playStartTc, playEndTc, clipGardBandInTc==null? "null":clipGardBandInTc.ToString(), clipGardBandOutTc == null ? "null" : clipGardBandOutTc.ToString(),
					operateType));

            // With no guard band, the band collapses onto the play range: a null in-point makes
            // gbInTc equal playStartTc.
            var gbInTc = clipGardBandInTc ?? playStartTc;
            var gbOutTc = clipGardBandOutTc ?? playEndTc;

			var currentContainer = TimeCodeExtensions.GetTimeLineZone(currTc, gbInTc, gbOutTc, playStartTc, playEndTc);

			LogWriter.Write(TraceEventType.Information, "ClipTimelineMode::tp1:" + currentContainer);

            switch (currentContainer)
            {
                //超出GardBand開始TC
                case TimeCodeExtensions.TimeLineZone.OutOfGBIn:
                    // The mark returns to the play start, except for GoToTimeCodeByTimeBox, which
                    // keeps the typed timecode.
                    SetTimeLineTc(operateType == OperateType.GoToTimeCodeByTimeBox ? currTc : playStartTc, TimePostionType.OutOfGBZone, operateType);
                    break;
                //GardBand開始TC
                case TimeCodeExtensions.TimeLineZone.GBIn:
                    SetTimeLineTc(gbInTc, TimePostionType.OutOfShortZone, operateType);
                    break;
                //GardBand開始撿出
                case TimeCodeExtensions.TimeLineZone.GBInToShortIn:
                    SetTimeLineTcWithoutNotify(currTc);
                    break;
                //short開始TC
                case TimeCodeExtensions.TimeLineZone.ShortIn:
				// FastChanged never notifies here; other operations notify only when currTc
				// differs from the last ShortIn timecode.
				if(operateType == OperateType.FastChanged || _lasPositionSet == currTc)
				{
					SetTimeLineTcWithoutNotify(currTc);
				}
				else
					SetTimeLineTc(currTc, TimePostionType.OutOfShortZone, operateType);
				_lasPositionSet = currTc;
				break;
                //short間
                case TimeCodeExtensions.TimeLineZone.ShortInToShortOut:
					SetTimeLineTcWithoutNotify(currTc);
					break;
                //short終撿出
                case TimeCodeExtensions.TimeLineZone.ShortOut:
					if (operateType == OperateType.FastChanged)
					{
						SetTimeLineTcWithoutNotify(currTc);
					}
					else
					{
						// The last argument requests a guard-band reset for every operation except
						// GoToTimeCode.
						SetTimeLineTc(currTc, TimePostionType.OutOfShortZone, operateType,(operateType != OperateType.GoToTimeCode));
					}
					break;
                case TimeCodeExtensions.TimeLineZone.ShortOutToGBOut:
                    SetTimeLineTcWithoutNotify(currTc);
                    break;
                //GardBand終間
                case TimeCodeExtensions.TimeLineZone.GBOut:
                    SetTimeLineTc(gbOutTc, TimePostionType.OutOfShortZone, operateType);
                    break;
                //GardBand終撿出
                case TimeCodeExtensions.TimeLineZone.OutOfGBOut:
                    // Past the band's end the target is still playStartTc, the same as for
                    // OutOfGBIn.
                    SetTimeLineTc(operateType == OperateType.GoToTimeCodeByTimeBox ? currTc : playStartTc, TimePostionType.OutOfGBZone, operateType);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The mark is set before the event fires, and the guard-band delegate runs after the
        /// handlers return, resetting only when asked.
        /// </summary>
        private void SetTimeLineTc(TimeCode tc, TimePostionType timePosionType, OperateType operateType, bool isUpdateGardBandArea = false)
        {
            TimelineControl.LiveMarkTimeCode = tc;
            OnArriveAtBoundary(new TimeLineCurrentTimeEventArgs(tc, timePosionType, operateType));
            UpdateGardBandArea(isUpdateGardBandArea);
        }

        /// <summary>
        /// No event is raised, and the guard-band delegate is always told not to reset.
        /// </summary>
        private void SetTimeLineTcWithoutNotify(TimeCode tc)
        {
            TimelineControl.LiveMarkTimeCode = tc;
            UpdateGardBandArea(false);
        }


        public override void ClearPlayerState()
        {
        }

        protected override void UpdateGardBandArea(bool isReset)
        {
            UdateGardBandAreaAction(isReset);
        }
    }
}
