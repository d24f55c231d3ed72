/*
 * Extension methods for TimeCode arithmetic in seconds, fields and frames. Field, frame and
 * difference operations go through LinXApi, while second-based shifts go through DateTime.
 */
using Lib.Common.Time;
using System;

namespace Lib.LinXApi {
    public static class TimeCodeExtension {
        /// <summary>
        /// Returns the span from GetDuration(t, timeCode), with t as the out timecode, cast to a
        /// signed count in t's frame rate.
        /// </summary>
        public static TimeCodeSpan SubtractTimeCode(this TimeCode t, TimeCode timeCode) {
            if (t.FrameRate != timeCode.FrameRate)
                throw new ArgumentException($"Diffierent {nameof(t.FrameRate)}, {t.FrameRate}, {timeCode.FrameRate}");

            ulong fileds = LinXApi.GetDuration(t, timeCode);
            return new TimeCodeSpan((long)fileds, t.FrameRate);
        }

        public static TimeCode AddSeconds(this TimeCode t, long seconds) {
            // Shifts only the wall-clock part. Frame and parity are copied unchanged from the
            // source.
            var dt = t.ToDateTimeWhitoutFrame().AddSeconds(seconds);
            return new TimeCode(t.FrameRate, dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, t.Frame, t.Parity);
        }

        public static TimeCode SubtractSeconds(this TimeCode t, long seconds) {
            return t.AddSeconds(-seconds);
        }

        public static TimeCode AddFields(this TimeCode t, long fields) {
            return LinXApi.AddFields(t, fields);
        }

        public static TimeCode SubtractFields(this TimeCode t, long fields) {
            return t.AddFields(-fields);
        }

        public static TimeCode AddFrames(this TimeCode t, long frames) {
            // Counts two fields per frame, so 3 frames become 6 fields and -3 frames become -6
            // fields.
            return t.AddFields(frames * 2);
        }

        public static TimeCode SubtractFrames(this TimeCode t, long frames) {
            return t.AddFrames(-frames);
        }
    }
}
