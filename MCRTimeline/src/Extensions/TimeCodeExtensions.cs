/*
 * Extension methods that place a TimeCode against the gBIn, shortIn, shortOut and gBOut points and
 * test ranges and play-end conditions. GetTimeLineZone sorts a position into one of nine zones.
 * The Bettween and IsPlayEnd pairs each have a nullable overload that returns false when a bound
 * is null and otherwise calls the non-nullable overload.
 */
using Lib.Common.Time;
using Lib.LinXApi;
using System;

namespace MCRTimeline.Extensions
{
    public static class TimeCodeExtensions
    {
        public enum TimeLineZone
        {
            OutOfGBIn = 0,
            GBIn,
            GBInToShortIn,
            ShortIn,
            ShortInToShortOut,
            ShortOut,
            ShortOutToGBOut,
            GBOut,
            OutOfGBOut,
        }
        
        /// <summary>
        /// Exact matches are checked before the range tests, so a point on a bound gets that
        /// bound's zone; if bounds coincide, the earlier check wins (gBIn == shortIn == 10 with
        /// currTc 10 gives GBIn).
        /// </summary>
        public static TimeLineZone GetTimeLineZone(this TimeCode currTc, TimeCode gBIn, TimeCode gBOut, TimeCode shortIn, TimeCode shortOut)
        {
            if(currTc == gBIn)
            {
                return TimeLineZone.GBIn;
            }
            if (currTc == gBOut)
            {
                return TimeLineZone.GBOut;
            }
            if (currTc == shortIn)
            {
                return TimeLineZone.ShortIn;
            }
            if (currTc == shortOut)
            {
                return TimeLineZone.ShortOut;
            }
            if (currTc < gBIn)
            {
                return TimeLineZone.OutOfGBIn;
            }
            if (currTc > gBIn && currTc < shortIn)
            {
                return TimeLineZone.GBInToShortIn;
            }
            if (currTc > shortIn && currTc < shortOut)
            {
                return TimeLineZone.ShortInToShortOut;
            }
            if (currTc > shortOut && currTc < gBOut)
            {
                return TimeLineZone.ShortOutToGBOut;
            }
            if (currTc > gBOut)
            {
                return TimeLineZone.OutOfGBOut;
            }

            // With gBIn <= shortIn <= shortOut <= gBOut, every currTc matches a branch above, so
            // this is reached only when no test matches, which that ordering prevents.
            throw new ApplicationException(nameof(GetTimeLineZone) + " " + string.Format("currTc:{0}, gBIn:{1}, gBOut:{2}, shortIn:{3}, shortOut:{4}", currTc, gBIn, gBOut, shortIn, shortOut));
        }

        /// <summary>
        /// Both ends are inclusive; if leftTimecode is after rightTimecode, the result is always
        /// false.
        /// </summary>
        public static bool Bettween(this TimeCode timecode, TimeCode leftTimecode, TimeCode rightTimecode)
        {
            return timecode <= rightTimecode && timecode >= leftTimecode;
        }

        public static bool Bettween(this TimeCode timecode, TimeCode? leftTimecode, TimeCode? rightTimecode)
        {
            if(leftTimecode == null || rightTimecode == null)
            {
                return false;
            }

            return Bettween(timecode, leftTimecode.Value, rightTimecode.Value);
        }
                
        public static bool IsPlayEnd(this TimeCode timecode, TimeCode rightTimecode, CompareOptions option)
        {
            bool result = false;
            // Start is true when timecode is at or before rightTimecode, End when it is at or
            // after; any other value leaves result false.
            switch (option)
            {
                case CompareOptions.Start:
                    result = timecode <= rightTimecode;
                    break;
                case CompareOptions.End:
                    result = timecode >= rightTimecode;
                    break;
            }

            return result;
        }
        public static bool IsPlayEnd(this TimeCode timecode, TimeCode? rightTimecode, CompareOptions option)
        {
            if(rightTimecode == null)
            {
                return false;
            }
            return IsPlayEnd(timecode, rightTimecode.Value, option);
        }

        public static bool LessThanFrame(this TimeCode timecode, TimeCode leftTimecode, int timeCodeOffset)
        {
            // The check fails when timecode is fewer than timeCodeOffset frames past leftTimecode:
            // with an offset of 3, timecode minus 3 frames is compared, so it is true when
            // timecode < leftTimecode + 3 frames.
            return timecode.SubtractFrames(timeCodeOffset) < leftTimecode;
        }
    }

    public enum CompareOptions
    {
        Start,
        End,
    }
}
