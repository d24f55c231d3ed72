/*
 * Tracks each timecode by extending the control's end range to it and then moving the live mark
 * there, with no zone checks; clearing player state and guard-band updates do nothing.
 */
using System;
using Lib.Common.Time;

namespace MCRTimeline
{
    public class EETimelineMode : TimelineMode
    {

        public EETimelineMode(MCRTimelineControl timelineControl, Action<bool> udateGardBandAreaAction) : base(timelineControl, udateGardBandAreaAction)
        {
        }

        public override void SetTimeCode(TimeCode timeCode, OperateType isFromPlayer)
        {
            TimelineControl.SetEndTimeCodeRange(timeCode);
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
