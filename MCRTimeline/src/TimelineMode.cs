/*
 * Abstract base for the timeline modes. It keeps the control whose live mark and range the
 * subclasses move, and the guard-band delegate. ClipTimelineMode's override invokes that delegate;
 * the other modes' overrides are empty.
 */
using System;
using Lib.Common.Time;

namespace MCRTimeline
{
	public abstract class TimelineMode
	{
        protected Action<bool> UdateGardBandAreaAction;

        protected TimelineMode(MCRTimelineControl timelineControl,Action<bool> updateGardBandAreaAction)
        {
            TimelineControl = timelineControl;
            UdateGardBandAreaAction = updateGardBandAreaAction;
        }

        public MCRTimelineControl TimelineControl { get; private set; }

		public abstract void SetTimeCode(TimeCode timeCode,OperateType isFromPlayer);

        public abstract void ClearPlayerState();

        protected abstract void UpdateGardBandArea(bool isReset);
    }
}
