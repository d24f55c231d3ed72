/*
 * A serializable bundle of stored markers plus the start and end timecodes they belong with. The
 * constructor keeps the given list reference itself, so later changes to that list show here.
 */
using System;
using System.Collections.Generic;
using Lib.Common.Time;

namespace MCRTimeline
{
    [Serializable]
    internal sealed class MarkersInfoForStore
    {
        internal MarkersInfoForStore(List<MarkerForStore> markers, TimeCode startTime, TimeCode endTime)
        {
            MarkersInfo = markers;
            StartTimeCode = startTime;
            EndTimeCode = endTime;
        }

        public List<MarkerForStore> MarkersInfo { get; set; }

        public TimeCode StartTimeCode { get; set; }

        public TimeCode EndTimeCode { get; set; }
    }
}
