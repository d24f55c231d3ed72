/*
 * Holds a duration as a count of video fields plus a frame rate, with two fields per frame. The
 * constructors turn hours, minutes, seconds, frames and a parity flag into a field count through
 * TimeCodeAssistant, and the time properties convert that count back through it. Arithmetic builds
 * a new value from the field count and keeps this value's frame rate. Equality needs both frame
 * rate and field count to match, while the ordering operators throw ArgumentException when the
 * frame rates differ.
 */
using System;

namespace Lib.Common.Time
{
    public struct TimeCodeSpan : System.IEquatable<TimeCodeSpan>
    {
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TimeCodeSpan && Equals((TimeCodeSpan) obj);
        }

        public override int GetHashCode()
        {
            // Combines the same two members that Equals compares, so equal values hash alike.
            return (int) FrameRate * 397 ^ TotalFields.GetHashCode();
        }

        public TimeCodeSpan(int hours = 0, int minutes = 0, int seconds = 0, int frames = 0, bool parity = false, Lib.Common.Enum.FrameRate frameRate = Lib.Common.Enum.FrameRate.PAL)
        {
            // Assigning default first lets the auto-property setters run inside a struct
            // constructor, since every field must be assigned before a member of this can be used.
            this = default(TimeCodeSpan);
            FrameRate = frameRate;

            // Worked example: 0 h, 0 m, 0 s, 3 frames with parity true gives 0 * 2 + 3 * 2 + 1 = 7
            // fields.
            TotalFields = GetTotalFiledsForTimeCodeSpan(hours, minutes, seconds, frames, parity, frameRate);
        }

        public TimeCodeSpan(long fields, Lib.Common.Enum.FrameRate frameRate)
        {
            this = default(TimeCodeSpan);
            FrameRate = frameRate;
            TotalFields = fields;
        }

        /// <summary>
        /// Days, Hours, Minutes, Seconds and the Total time properties come from whole seconds, so
        /// leftover frames never show up in them.
        /// </summary>
        public int Days { get { return GetTimeSpanAccurateToSecond().Days; } }

        public int Hours { get { return GetTimeSpanAccurateToSecond().Hours; } }

        public int Minutes { get { return GetTimeSpanAccurateToSecond().Minutes; } }

        public int Seconds { get { return GetTimeSpanAccurateToSecond().Seconds; } }

        public int Frames { get { return TimeCodeAssistant.GetFrame(TotalFields, FrameRate); } }

        public bool Parity { get { return TimeCodeAssistant.GetParity(TotalFields); } }

        public Lib.Common.Enum.FrameRate FrameRate { get; private set; }

        public double TotalHours { get { return GetTimeSpanAccurateToSecond().TotalHours; } }

        public double TotalMinutes { get { return GetTimeSpanAccurateToSecond().TotalMinutes; } }

        public double TotalSeconds { get { return GetTimeSpanAccurateToSecond().TotalSeconds; } }

        /// <summary>
        /// Half the field count, so an odd count gives a half frame: 7 fields give 3.5.
        /// </summary>
        public double TotalFrames { get { return TotalFields / 2.0; } }

        public long TotalFields { get; set; }

        public bool Equals(TimeCodeSpan other)
        {
            return FrameRate == other.FrameRate && TotalFields == other.TotalFields;
        }

        public TimeCodeSpan AddFrames(long frames)
        {
            long numOfFields = frames * 2;
            return AddFields(numOfFields);
        }

        public TimeCodeSpan SubtractFrames(long frames)
        {
            return AddFrames(-frames);
        }

        public TimeCodeSpan AddFields(long fileds)
        {
            return new TimeCodeSpan(TotalFields + fileds, FrameRate);
        }

        public TimeCodeSpan SubtractFileds(long fileds)
        {
            return AddFields(-fileds);
        }

        /// <summary>
        /// Only the other value's field count is used; its frame rate is ignored and the result
        /// keeps this value's frame rate.
        /// </summary>
        public TimeCodeSpan Add(TimeCodeSpan timeCodeSpan)
        {
            return AddFields(timeCodeSpan.TotalFields);
        }

        public TimeCodeSpan Subtract(TimeCodeSpan timeCodeSpan)
        {
            return AddFields(-timeCodeSpan.TotalFields);
        }

        static long GetTotalFiledsForTimeCodeSpan(int hours, int minutes, int seconds, int frames, bool parity, Lib.Common.Enum.FrameRate frameRate)
        {
            var finalTimeSpan = new TimeSpan(hours, minutes, seconds);
            // TimeSpan spreads out-of-range parts, so 0 h 90 m counts as 5400 seconds; frames are
            // not checked against the frame rate and simply add two fields each.
            return TimeCodeAssistant.GetFramesFromSeconds((long) finalTimeSpan.TotalSeconds, frameRate) * 2 + frames * 2L + (parity ? 1 : 0);
        }

        TimeSpan GetTimeSpanAccurateToSecond()
        {
            var totalSeconds = TimeCodeAssistant.GetTotalSeconds(TotalFields, FrameRate);
            // The cast to long drops any fractional second before the value becomes ticks.
            return new TimeSpan((long) totalSeconds * TimeSpan.TicksPerSecond);
        }

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool hasParity)
        {
            // NTSCDrop uses a semicolon before the frames and every other rate uses a colon.
            string split = FrameRate == Lib.Common.Enum.FrameRate.NTSCDrop ? ";" : ":";
            // Hours comes from TimeSpan.Hours, so a duration of 25 hours prints as 01 because
            // whole days are not included.
            string timeCodeStr = $"{Hours.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo)}:{Minutes.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo)}:{Seconds.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo)}{split}{Frames.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo)}";
            // The trailing dot marks the second field of a frame and appears only when the caller
            // asks for it.
            if (Parity && hasParity)
            {
                timeCodeStr += ".";
            }
            return timeCodeStr;
        }

        public static bool operator ==(TimeCodeSpan t1, TimeCodeSpan t2)
        {
            // Unlike the ordering operators, equality with different frame rates returns false
            // instead of throwing.
            return t1.Equals(t2);
        }

        public static bool operator !=(TimeCodeSpan t1, TimeCodeSpan t2)
        {
            return !t1.Equals(t2);
        }

        public static bool operator <(TimeCodeSpan t1, TimeCodeSpan t2)
        {
            if (t1.FrameRate != t2.FrameRate)
            {
                throw new ArgumentException($"operator < failed, VideoFormat, VideoStandard is not macthed. t1.VideoStandard:{t1.FrameRate}, t2.VideoStandard:{t2.FrameRate}.");
            }

            return t1.TotalFields < t2.TotalFields;
        }

        public static bool operator >(TimeCodeSpan t1, TimeCodeSpan t2)
        {
            if (t1.FrameRate != t2.FrameRate)
            {
                throw new ArgumentException($"operator > failed, VideoFormat, VideoStandard is not macthed. t1.VideoStandard:{t1.FrameRate}, t2.VideoStandard:{t2.FrameRate}.");
            }

            return t1.TotalFields > t2.TotalFields;
        }

        public static bool operator >=(TimeCodeSpan t1, TimeCodeSpan t2)
        {
            // The > check runs first, so different frame rates throw before equality is tested.
            if (t1 > t2 || t1 == t2)
            {
                return true;
            }
            return false;
        }

        public static bool operator <=(TimeCodeSpan t1, TimeCodeSpan t2)
        {
            if (t1 < t2 || t1 == t2)
            {
                return true;
            }
            return false;
        }
    }
}
