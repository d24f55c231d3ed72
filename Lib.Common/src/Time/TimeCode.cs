using System;
using System.Globalization;
using Lib.Common.Enum;

namespace Lib.Common.Time
{
    /// <summary>
    /// A time code with its date: year to second, frame, field parity and frame rate. The field
    /// maths is TimeCodeAssistant's: fields are counted from 0001-01-01 00:00:00.
    /// </summary>
    [Serializable]
    public struct TimeCode : IEquatable<TimeCode>
    {
        public TimeCode(FrameRate frameRate, int year, int month, int day, int hour, int minute, int second, int frame, bool parity)
        {
            this = default(TimeCode);
            FrameRate = frameRate;
            Year = year;
            Month = month;
            Day = day;
            Hour = hour;
            Minute = minute;
            Second = second;
            Frame = frame;
            Parity = parity;
        }

        public FrameRate FrameRate { get; private set; }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public int Second { get; private set; }

        public int Frame { get; private set; }

        public bool Parity { get; private set; }

        /// <summary>
        /// Fields since 0001-01-01 00:00:00; an empty time code (no year) counts 0.
        /// </summary>
        public long ToTotalFields()
        {
            if (Year == 0)
            {
                return 0;
            }
            return TimeCodeAssistant.GetTotalFiledsForTimeCode(Year, Month, Day, Hour, Minute, Second, Frame, Parity, FrameRate);
        }

        public static TimeCode FromTotalFields(long totalFields, FrameRate frameRate)
        {
            var dateTime = TimeCodeAssistant.GetDateTimeAccurateToSecond(totalFields, frameRate);
            return new TimeCode(frameRate, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second,
                TimeCodeAssistant.GetFrame(totalFields, frameRate), TimeCodeAssistant.GetParity(totalFields));
        }

        /// <summary>
        /// Carries a frame count past the end of the second into the seconds (and on into the date).
        /// </summary>
        public TimeCode FormatTimeCode()
        {
            return FromTotalFields(ToTotalFields(), FrameRate);
        }

        public DateTime ToDateTimeWhitoutFrame()
        {
            return new DateTime(Year, Month, Day, Hour, Minute, Second);
        }

        public TimeDate ToTimeDate()
        {
            return new TimeDate(Year, Month, Day);
        }

        /// <summary>
        /// "HH:mm:ss:ff" (';' before the frames for drop frame).
        /// </summary>
        public string ToStringWithoutDateMax24Hour()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:D2}:{1:D2}:{2:D2}{3}{4:D2}", Hour, Minute, Second, FrameSplit, Frame);
        }

        /// <summary>
        /// "yyyy-MM-dd HH:mm:ss:ff", ending in '.' for the second field; ParseWithoutException reads it back.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2} ", Year, Month, Day)
                   + ToStringWithoutDateMax24Hour() + (Parity ? "." : string.Empty);
        }

        /// <summary>
        /// Reads the ToString form; a string that is not a time code gives the empty time code.
        /// </summary>
        public static TimeCode ParseWithoutException(string timeCode, FrameRate frameRate)
        {
            try
            {
                var text = timeCode.Trim();
                var parity = text.EndsWith(".", StringComparison.Ordinal);
                if (parity)
                {
                    text = text.Substring(0, text.Length - 1);
                }
                var split = text.LastIndexOfAny(new[] { ':', ';' });
                var dateTime = DateTime.ParseExact(text.Substring(0, split), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                var frame = int.Parse(text.Substring(split + 1), CultureInfo.InvariantCulture);
                return new TimeCode(frameRate, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, frame, parity);
            }
            catch (Exception)
            {
                return new TimeCode();
            }
        }

        private string FrameSplit
        {
            get { return FrameRate == FrameRate.NTSCDrop ? ";" : ":"; }
        }

        public bool Equals(TimeCode other)
        {
            return FrameRate == other.FrameRate && ToTotalFields() == other.ToTotalFields();
        }

        public override bool Equals(object obj)
        {
            return obj is TimeCode && Equals((TimeCode)obj);
        }

        public override int GetHashCode()
        {
            return (int)FrameRate * 397 ^ ToTotalFields().GetHashCode();
        }

        public static bool operator ==(TimeCode t1, TimeCode t2)
        {
            return t1.Equals(t2);
        }

        public static bool operator !=(TimeCode t1, TimeCode t2)
        {
            return !t1.Equals(t2);
        }

        public static bool operator <(TimeCode t1, TimeCode t2)
        {
            return t1.ToTotalFields() < t2.ToTotalFields();
        }

        public static bool operator >(TimeCode t1, TimeCode t2)
        {
            return t1.ToTotalFields() > t2.ToTotalFields();
        }

        public static bool operator <=(TimeCode t1, TimeCode t2)
        {
            return t1.ToTotalFields() <= t2.ToTotalFields();
        }

        public static bool operator >=(TimeCode t1, TimeCode t2)
        {
            return t1.ToTotalFields() >= t2.ToTotalFields();
        }
    }
}
