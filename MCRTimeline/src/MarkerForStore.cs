/*
 * A serializable record of one marker's timecode, type, id, name, creating mode and keyword list,
 * with plain settable properties.
 */
using System;
using Lib.Common.Time;
using MultiCameraReview.Core.Core;

namespace MCRTimeline
{
    [Serializable]
    class MarkerForStore
    {
        public TimeCode TimeCode { get; set; }

        public MarkerType MarkerType { get; set; }

        public string MarkerId { get; set; }

        public string MarkerName { get; set; }

        public ModeType CreateModeType { get; set; }

        public string[] Keywords { get; set; }
    }
}
