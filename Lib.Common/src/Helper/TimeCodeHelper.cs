/*
 * Converts between frames, fields, milliseconds, DateTime values and text timecodes for PAL (40 ms
 * per frame) and NTSC/NTSCJ (1000/29.97 ms per frame). Millisecond values are counted from
 * DateTime.MinValue, so FullTimeCodeToMs, DateTimeToMs and MsToFullTimeCode turn the "yyyy-MM-dd
 * HH:mm:ss:ff" form into an absolute number and back. Frame and field conversions go through
 * GetOneKeyFrameMS and are truncated, with FormatMs adding one millisecond for NTSC. Any other
 * VideoStandard value throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using Lib.Common.Enum;

namespace Lib.Common.Helper
{
    public static class TimeCodeHelper
    {
        /// <summary>
        /// Returns the highest frame number within one second, which the clamped display uses: 24
        /// for PAL's 25 frames and 29 for NTSC.
        /// </summary>
        public static int GetMaxFrameOneSecond(VideoStandard videoStandard)
        {
            switch (videoStandard)
            {
                case VideoStandard.PAL:
                    return 24;
                case VideoStandard.NTSC:
                case VideoStandard.NTSCJ:
                    return 29;
                default:
                    throw new ArgumentOutOfRangeException("videoStandard");
            }
        }

        /// <summary>
        /// 把帧转换为对应的毫秒数
        /// </summary>
        public static long FrameToMs(double frame, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // Example: PAL frame 10 gives 10 × 40 = 400 ms. NTSC frame 10 gives 333.67, truncated
            // to 333, plus one = 334 ms.
            return FormatMs(GetOneKeyFrameMS(videoStandard) * frame, videoStandard);
        }

        public static long FrameToBnm(long frame, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // One millisecond equals 100,000 of these units, so 25 PAL frames give 1000 ms and
            // 100,000,000 units.
            return FrameToMs(frame, videoStandard) * 100000L;
        }

        public static long BnmToFrame(long bnm, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // Integer division drops any part below a whole millisecond before the frame
            // conversion. NTSC frame 1 becomes 34 ms, which is 3,400,000 units, and converts back
            // to 34 / 33.37 = frame 1.
            return MsToFrame(bnm / 100000L, videoStandard);
        }

        public static long MsToFrame(double ms, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // Truncates toward zero: in PAL, 399 ms is frame 9 and 400 ms is frame 10.
            return (long)(ms / GetOneKeyFrameMS(videoStandard));
        }

        /// <summary>
        /// 根据制式获取对应的每帧多少毫秒
        /// </summary>
        public static double GetOneKeyFrameMS(VideoStandard videoStandard = VideoStandard.PAL)
        {
            switch (videoStandard)
            {
                case VideoStandard.PAL:
                    return PALOneKeyFarmeMs;
                case VideoStandard.NTSC:
                case VideoStandard.NTSCJ:
                    return NTSCOneKeyFarmeMs; //1秒29.97帧， 1000 / 29.97
                default:
                    throw new ArgumentOutOfRangeException("videoStandard");
            }
        }

        public static long FullTimeCodeToMs(string fullTimeCode, VideoStandard videoStandard = VideoStandard.PAL)
        {
            if (string.IsNullOrEmpty(fullTimeCode))
                return 0;
            // The text is split at its last colon. The part before it must parse as a DateTime in
            // the current culture, and exactly two characters after it are read as the frame. A
            // string with no colon, with fewer than two characters after it, or with a non-numeric
            // frame throws instead of returning 0.
            var dateTimeStr = fullTimeCode.Substring(0, fullTimeCode.LastIndexOf(':'));
            var frame = fullTimeCode.Substring(fullTimeCode.LastIndexOf(':') + 1, 2);
            DateTime dateTime;
            // Unlike FullTimeCodeToDateTime, the frame offset here skips FormatMs, so NTSC gets no
            // extra millisecond. In PAL, frame 12 adds 480 ms.
            return !DateTime.TryParse(dateTimeStr, out dateTime)
                ? 0
                : dateTime.AddMilliseconds(double.Parse(frame) * GetOneKeyFrameMS(videoStandard)).Ticks / TimeSpan.TicksPerMillisecond; //1帧多少毫秒
        }

        public static DateTime FullTimeCodeToDateTime(string fullTimeCode, VideoStandard videoStandard = VideoStandard.PAL)
        {
            if (string.IsNullOrEmpty(fullTimeCode))
                return DateTime.MinValue;
            var dateTimeStr = fullTimeCode.Substring(0, fullTimeCode.LastIndexOf(':'));
            var frame = fullTimeCode.Substring(fullTimeCode.LastIndexOf(':') + 1, 2);
            DateTime dateTime;
            return !DateTime.TryParse(dateTimeStr, out dateTime)
                ? DateTime.MinValue
                : dateTime.AddMilliseconds(FrameToMs(double.Parse(frame), videoStandard));
        }

        public static string MsToFullTimeCode(double ms, VideoStandard videoStandard = VideoStandard.PAL)
        {
            var ticks = ms * TimeSpan.TicksPerMillisecond;
            // ms is read as milliseconds since DateTime.MinValue, the inverse of FullTimeCodeToMs.
            // Only the millisecond part becomes the frame, so 480 ms in PAL gives frame "12".
            var dateTime = new DateTime((long)ticks);
            var dateTimeStr = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            var frame = ((long)(dateTime.Millisecond / GetOneKeyFrameMS(videoStandard))).ToString("D2", NumberFormatInfo.InvariantInfo);
            return dateTimeStr + ":" + frame;
        }

        public static string MsToFullTimeCodeWithoutDate(double ms, VideoStandard videoStandard = VideoStandard.PAL)
        {
            if (ms <= 0)
                return "00:00:00:00";
            // The fraction of ms is dropped first. Hours come from TotalHours, so they can exceed
            // 23: 3,725,480 ms gives "01:02:05:12" in PAL.
            var ts = new TimeSpan((long)ms * TimeSpan.TicksPerMillisecond);
            var hours = (int)ts.TotalHours;
            var minutes = ts.Minutes.ToString("D2", NumberFormatInfo.InvariantInfo);
            var seconds = ts.Seconds.ToString("D2", NumberFormatInfo.InvariantInfo);
            var frame = MsToFrame(ts.Milliseconds, videoStandard).ToString("D2", NumberFormatInfo.InvariantInfo);
            if (hours > 99)
            {
                // 超过99小时,显示为99:59:59:59,避免出现1:02:03:45这种单数位小时情况
                hours = 99;
                minutes = @"59";
                seconds = @"59";
                // The frame is set to 24 or 29 using the current culture.
                frame = GetMaxFrameOneSecond(videoStandard).ToString();
            }
            return hours.ToString("D2", NumberFormatInfo.InvariantInfo) + ":" + minutes + ":" + seconds + ":" + frame;
        }

        public static string MsToFullTimeCodeWithoutDateMax24Hour(double ms, VideoStandard videoStandard = VideoStandard.PAL)
        {
            var fullTimeCode = MsToFullTimeCode(ms, videoStandard);
            // Skips the 11 characters of "yyyy-MM-dd ", leaving "HH:mm:ss:ff", whose hours wrap at
            // 24 because they come from a DateTime.
            var timeCodeMax24Hour = fullTimeCode.Substring(11);
            return timeCodeMax24Hour;
        }

        //时间转时间码
        public static string DateTimeToFullTimeCode(DateTime dt, VideoStandard videoStandard = VideoStandard.PAL)
        {
            var dateTimeStr = dt.ToString("yyyy-MM-dd HH:mm:ss");
            var frame = ((long)(dt.Millisecond / GetOneKeyFrameMS(videoStandard))).ToString("D2", NumberFormatInfo.InvariantInfo);
            return dateTimeStr + ":" + frame;
        }

        public static long DateTimeToMs(DateTime dt)
        {
            // Uses the same millisecond scale as FullTimeCodeToMs, counted from DateTime.MinValue.
            return dt.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static string TimeSpanToTimeCode(TimeSpan timeSpan, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // Only the Hours component is used, so whole days are dropped: 1 day 2 hours prints as
            // "02:…".
            return timeSpan.Hours.ToString("D2", NumberFormatInfo.InvariantInfo) + ":"
                   + timeSpan.Minutes.ToString("D2", NumberFormatInfo.InvariantInfo) + ":"
                   + timeSpan.Seconds.ToString("D2", NumberFormatInfo.InvariantInfo) + ":"
                   + MsToFrame(timeSpan.Milliseconds, videoStandard).ToString("D2", NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// 把场数转换为对应的毫秒数
        /// </summary>
        public static long FieldToMs(long field, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // A field is half a frame. PAL field 3 gives 60 ms. NTSC field 1 gives 16.68,
            // truncated to 16, plus one = 17 ms.
            return FormatMs(field * (GetOneKeyFrameMS(videoStandard) / 2), videoStandard);
        }

        public static long MsToField(long ms, VideoStandard videoStandard = VideoStandard.PAL)
        {
            return (long)(ms / (GetOneKeyFrameMS(videoStandard) / 2));
        }

        public static long GetDuration(string inPositionFullTime, uint shortIn, uint shortOut, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // The timecode offset is added to both ends and cancels out, so the result is
            // FieldToMs(shortOut) − FieldToMs(shortIn). PAL fields 10 to 60 give 1200 − 200 = 1000
            // ms. The timecode is still parsed and can throw.
            var durationOffset = FullTimeCodeToMs(inPositionFullTime, videoStandard);
            var start = durationOffset + TimeCodeHelper.FieldToMs(shortIn, videoStandard);
            var end = durationOffset + TimeCodeHelper.FieldToMs(shortOut, videoStandard);
            return end - start;
        }
        //场数，包含转换到场数
        public static long GetPosition(string inPositionFullTime, uint fieldOffset, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // The result is an absolute millisecond value on the DateTime.MinValue scale, so
            // MsToFullTimeCode can format it.
            var inPosition = FullTimeCodeToMs(inPositionFullTime, videoStandard); //inTimecode->毫秒数
            inPosition += FieldToMs(fieldOffset, videoStandard);
            return inPosition;
        }
        //场数，包含转换到场数   ,返回string
        public static string GetPositionStr(string inPositionFullTime, uint fieldOffset, VideoStandard videoStandard = VideoStandard.PAL)
        {
            var inPosition = FullTimeCodeToMs(inPositionFullTime, videoStandard); //inTimecode->毫秒数
            inPosition += FieldToMs(fieldOffset, videoStandard);
            return MsToFullTimeCode(inPosition, videoStandard);
        }
        public static DateTime GetPositionDateTime(DateTime inPosition, uint fieldOffset, VideoStandard videoStandard = VideoStandard.PAL)
        {
            // Same offset as GetPosition, but applied to a DateTime, so no timecode text is
            // parsed.
            inPosition = inPosition.AddMilliseconds(FieldToMs(fieldOffset, videoStandard));
            return inPosition;
        }

        private static long FormatMs(double ms, VideoStandard videoStandard)
        {
            // NTSC and NTSCJ get an extra millisecond after truncation, and PAL is truncated only.
            // Any other standard throws.
            switch (videoStandard)
            {
                case VideoStandard.NTSC:
                case VideoStandard.NTSCJ:
                    return (long)ms + 1;
                case VideoStandard.PAL:
                    return (long)ms;
                default:
                    throw new ArgumentOutOfRangeException("ms");
            }
        }

        /// <summary>
        /// 时间码转换 : 线性 > 用户
        /// </summary>
        public static DateTime ConvertToUserTc(DateTime srcLTc, DateTime refUserTc, DateTime refLTc)
        {
            // Shifts srcLTc by the fixed offset between the two reference clocks. With refLTc
            // 10:00:00, refUserTc 01:00:00 and srcLTc 10:00:05, ts is −5 s and the result is
            // 01:00:05.
            TimeSpan ts = refLTc - srcLTc;
            return refUserTc.Subtract(ts);
        }

        /// <summary>
        /// 时间码转换 : 用户 > 线性
        /// </summary>
        public static DateTime ConvertToLTc(DateTime srcUserTc, DateTime refUserTc, DateTime refLTc)
        {
            // This is the inverse of ConvertToUserTc with the same reference pair, so converting
            // one way and back returns the input.
            TimeSpan ts = refUserTc - srcUserTc;
            return refLTc.Subtract(ts);
        }

        #region VariablesConstants

        public const ushort PALOneKeyFarmeMs = 40;//帧的毫秒数
        /// <summary>
        /// About 33.3667 ms; the division is done in double, so the fraction is kept.
        /// </summary>
        public const double NTSCOneKeyFarmeMs = 1000000 / (double)29970;//帧的毫秒数
        public const long OneHoursMs = 3600 * 1000L;

        #endregion

    }
}
