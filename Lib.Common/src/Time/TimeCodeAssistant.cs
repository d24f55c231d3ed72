/*
 * Converts between timestamps counted in video fields, where two fields make one frame, and
 * frames, seconds and date-times. Rates map to whole frames per second: PAL is 25, and NTSC and
 * NTSCDrop are both treated as 30. Any other rate makes every method that switches on the rate
 * throw ArgumentOutOfRangeException. GetTotalFiledsForTimeCode builds a field count from a
 * calendar time, and GetDateTimeAccurateToSecond turns one back into a date-time. That reverse
 * conversion drops the frame and parity.
 */
using System;
using Lib.Common.Enum;

namespace Lib.Common.Time
{
    public class TimeCodeAssistant
    {
        /// <summary>
        /// 根据传入时间戳得到当前时间戳的帧
        /// </summary>
        /// <returns>帧值最小为0,frameRate=PAL时最大值=24 ;frameRate=NTSC/NTSCDrop时最大值=29</returns>
        public static int GetFrame(long totalFileds, FrameRate frameRate)
        {
            // Integer halving drops the parity field; e.g. 101 fields gives 50 frames, which is
            // PAL frame 0 (50 % 25) and NTSC frame 20 (50 % 30).
            long frames = totalFileds / 2;

            switch (frameRate)
            {
                case FrameRate.PAL:
                    return (int)(frames % 25L);

                case FrameRate.NTSC:
                case FrameRate.NTSCDrop:
                    return (int)(frames % 30L);

                default:
                    throw new ArgumentOutOfRangeException("frameRate");
            }
        }

        /// <summary>
        /// 根据当前时间戳得到全局奇偶性.
        /// </summary>
        public static bool GetParity(long totalFileds)
        {
            // A negative odd count gives -1 and so returns false.
            return totalFileds % 2 == 1;
        }

        /// <summary>
        /// 根据当前时间戳得到总的秒数.
        /// </summary>
        public static double GetTotalSeconds(long totalFileds, FrameRate frameRate)
        {
            long frames = totalFileds / 2;
            return GetSecondsFromFrames(frames, frameRate);
        }

        /// <summary>
        /// 根据TimeCode得到时间戳
        /// </summary>
        public static long GetTotalFiledsForTimeCode(int year, int month, int day, int hour, int minute, int second, int frame, bool parity, FrameRate frameRate)
        {
            // Ticks divided by TicksPerSecond give whole seconds since DateTime.MinValue, so the
            // result counts fields from that same zero.
            var dateTime = new DateTime(year, month, day, hour, minute, second);
            // Example for PAL, with 2 seconds, frame 3 and parity true: (2 * 25 + 3) * 2 + 1 =
            // 107. The frame is not range-checked.
            long filedsPointer = (GetFramesFromSeconds(dateTime.Ticks / TimeSpan.TicksPerSecond, frameRate) + frame) * 2 + (parity ? 1 : 0);
            return filedsPointer;
        }

        /// <summary>
        /// 根据起始帧得到秒。
        /// </summary>
        public static double GetSecondsFromFrames(long frames, FrameRate frameRate)
        {
            // The result keeps the fraction, e.g. 53 PAL frames give 2.12 seconds.
            switch (frameRate)
            {
                case FrameRate.PAL:
                    return frames / 25d;

                case FrameRate.NTSC:
                case FrameRate.NTSCDrop:
                    return frames / 30d;

                default:
                    throw new ArgumentOutOfRangeException("frameRate");
            }
        }

        /// <summary>
        /// 根据秒得到帧数.
        /// </summary>
        public static long GetFramesFromSeconds(long seconds, FrameRate frameRate)
        {
            switch (frameRate)
            {
                case FrameRate.PAL:
                    return seconds * 25L;

                case FrameRate.NTSC:
                case FrameRate.NTSCDrop:
                    return seconds * 30L;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 根据秒得到场数.
        /// </summary>
        public static long GetFiledsFromSeconds(long seconds, FrameRate frameRate)
        {
            // No parity field is added, so the result is always even.
            return GetFramesFromSeconds(seconds, frameRate) * 2;
        }

        public static DateTime GetDateTimeAccurateToSecond(long totalFileds, FrameRate frameRate)
        {
            double totalSeconds = GetTotalSeconds(totalFileds,frameRate);
            // The cast cuts toward zero, e.g. 107 PAL fields give 2.12 seconds and then exactly 2
            // seconds of ticks, which undoes GetTotalFiledsForTimeCode to the second.
            return new DateTime((long)totalSeconds * TimeSpan.TicksPerSecond);
        }

        public static TimeSpan GetTimeSpanAccurateToSecond(long totalFileds, FrameRate frameRate)
        {
            var totalSeconds = GetTotalSeconds(totalFileds, frameRate);
            // The seconds are cut down to a whole number of long seconds before the ticks are made,
            // so date-sized field counts such as those from GetTotalFiledsForTimeCode still fit.
            return new TimeSpan((long)totalSeconds * TimeSpan.TicksPerSecond);
        }
    }
}
