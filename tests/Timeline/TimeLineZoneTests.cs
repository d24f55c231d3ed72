using System;
using Lib.Common.Enum;
using Lib.Common.Time;
using MCRTimeline.Extensions;
using NUnit.Framework;
using static MCRTimeline.Extensions.TimeCodeExtensions;

namespace Tests.Timeline
{
    /// <summary>
    /// Clip browse mode: where the current time code stands against the guard band and the clip.
    /// </summary>
    [TestFixture]
    public class TimeLineZoneTests
    {
        private static TimeCode At(int second)
        {
            return new TimeCode(FrameRate.PAL, 2026, 12, 13, 10, 0, second, 0, true);
        }

        private static readonly TimeCode GbIn = At(10);
        private static readonly TimeCode ShortIn = At(20);
        private static readonly TimeCode ShortOut = At(40);
        private static readonly TimeCode GbOut = At(50);

        [TestCase(5, TimeLineZone.OutOfGBIn)]
        [TestCase(10, TimeLineZone.GBIn)]
        [TestCase(15, TimeLineZone.GBInToShortIn)]
        [TestCase(20, TimeLineZone.ShortIn)]
        [TestCase(30, TimeLineZone.ShortInToShortOut)]
        [TestCase(45, TimeLineZone.ShortOutToGBOut)]
        [TestCase(55, TimeLineZone.OutOfGBOut)]
        public void ZoneFollowsTheMarks(int second, TimeLineZone zone)
        {
            Assert.AreEqual(zone, At(second).GetTimeLineZone(GbIn, GbOut, ShortIn, ShortOut));
        }

        [Test]
        public void TimeCodeOfAnotherStandardOnAMark_IsRefused()
        {
            var ntscAtGbIn = TimeCode.FromTotalFields(GbIn.ToTotalFields(), FrameRate.NTSC);

            Assert.Throws<ApplicationException>(() => ntscAtGbIn.GetTimeLineZone(GbIn, GbOut, ShortIn, ShortOut));
        }
    }
}
