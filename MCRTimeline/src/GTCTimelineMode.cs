/*
 * Moves the live mark for GTC display and widens the control's range when the timecode falls
 * outside it. For GTCType.Current every timecode extends the end range. Otherwise only a timecode
 * at or past EndTimeCode, or at or before StartTimeCode, triggers SetEndTimeCodeRange, and one
 * strictly inside just moves the mark.
 */
using System;
using Lib.Common.Time;

namespace MCRTimeline
{
    public class GTCTimelineMode : TimelineMode
    {

        public GTCTimelineMode(MCRTimelineControl timelineControl, GTCType gtcType, Action<bool> udateGardBandAreaAction) : base(timelineControl, udateGardBandAreaAction)
        {
            GTCType = gtcType;
        }

        public override void SetTimeCode(TimeCode timeCode, OperateType isFromPlayer)
        {
            if (GTCType == GTCType.Current)
            {
                TimelineControl.SetEndTimeCodeRange(timeCode);
                TimelineControl.LiveMarkTimeCode = timeCode;
                return;
            }
            // A null bound skips its check. Example: with the end at 10:00:00:00, a timecode of
            // 10:00:00:00 already counts as outside because of <=.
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
                    TimelineControl.SetEndTimeCodeRange(timeCode);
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

        public GTCType GTCType { get; private set; }
    }
}
