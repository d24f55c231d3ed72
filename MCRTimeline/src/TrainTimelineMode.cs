/*
 * Moves the live mark for train mode and stretches the control's range to follow it. A timecode at
 * or after EndTimeCode extends the end, one at or before StartTimeCode extends the start, and one
 * inside the range only moves the mark.
 */
using Lib.Common.Time;
using System;

namespace MCRTimeline
{
    public class TrainTimelineMode : TimelineMode
    {
        public TrainTimelineMode(MCRTimelineControl timelineControl,Action<bool> udateGardBandAreaAction) : base(timelineControl, udateGardBandAreaAction)
        {
        }

        public override void SetTimeCode(TimeCode timeCode, OperateType isFromPlayer)
        {
            // With no end set, the end check is skipped; with neither bound set, the mark just
            // moves. Example: with the start at 10:00:00:00, a timecode of 09:59:59:00 goes to
            // SetStartTimeCodeRange.
            if (TimelineControl.EndTimeCode.HasValue)
            {
                if (TimelineControl.EndTimeCode.Value <= timeCode)
                {
                    TimelineControl.SetEndTimeCodeRange(timeCode);
                    TimelineControl.LiveMarkTimeCode = timeCode;
                    return;
                }
            }
            if (TimelineControl.StartTimeCode.HasValue)
            {
                if (TimelineControl.StartTimeCode.Value >= timeCode)
                {
                    TimelineControl.SetStartTimeCodeRange(timeCode);
                    TimelineControl.LiveMarkTimeCode = timeCode;
                    return;
                }
            }
                TimelineControl.LiveMarkTimeCode = timeCode;
            }


        public override void ClearPlayerState()
        {
        }

        protected override void UpdateGardBandArea(bool isReset)
        {
        }
    }
}
