/*
 * Immutable event data carrying a time code, its position type and the operate type;
 * MCRTimelineModeControl builds a fresh copy when it forwards a boundary event.
 */
using Lib.Common.Time;
using System;

namespace MCRTimeline
{
    public class TimeLineCurrentTimeEventArgs : EventArgs
    {
        /// <summary>
        /// SB/EE/EBG ChangeTimeline CurrentMark Time
        /// </summary>
        public TimeCode TimeCode { get; private set; }

        public TimeLineCurrentTimeEventArgs(TimeCode timecode, TimePostionType timePostionType, OperateType timeBoxChangeType)
        {
            TimeCode = timecode;
            TimePostionType = timePostionType;
            TimeBoxChangeType = timeBoxChangeType;
        }

        public TimePostionType TimePostionType { get; private set; }

        public OperateType TimeBoxChangeType { get; private set; }
    }
}
