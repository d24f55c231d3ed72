using Lib.Common.Enum;
using Lib.Common.Helper;
using Lib.Common.Time;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class TimeCodeTests
    {
        [TestCase(FrameRate.PAL, 10, 0, 0, 24, true, 1, "2020-12-31 10:00:01:00")]
        [TestCase(FrameRate.PAL, 23, 59, 59, 24, true, 1, "2021-01-01 00:00:00:00")]
        [TestCase(FrameRate.NTSC, 10, 0, 0, 29, false, 2, "2020-12-31 10:00:01:00")]
        [TestCase(FrameRate.NTSC, 23, 59, 59, 29, true, 1, "2021-01-01 00:00:00:00")]
        [TestCase(FrameRate.PAL, 0, 0, 0, 0, false, -1, "2020-12-30 23:59:59:24.")]
        public void AddingFields_CarriesIntoSecondAndDay(FrameRate rate, int h, int m, int s, int f, bool parity, int fields, string expected)
        {
            var timeCode = new TimeCode(rate, 2020, 12, 31, h, m, s, f, parity);

            var result = TimeCode.FromTotalFields(timeCode.ToTotalFields() + fields, rate);

            Assert.AreEqual(expected, result.ToString());
        }

        [TestCase(VideoStandard.PAL, "2020-12-31 23:59:59:24", "2021-01-01 00:00:00:00")]
        [TestCase(VideoStandard.NTSC, "2020-12-31 23:59:59:29", "2021-01-01 00:00:00:00")]
        [TestCase(VideoStandard.NTSCJ, "2020-12-31 23:59:59:29", "2021-01-01 00:00:00:00")]
        public void TimeCodeHelper_OneFrameOnCrossesSecondAndDay(VideoStandard standard, string fullTimeCode, string expected)
        {
            var ms = TimeCodeHelper.FullTimeCodeToMs(fullTimeCode, standard) + TimeCodeHelper.FrameToMs(1, standard);

            Assert.AreEqual(expected, TimeCodeHelper.MsToFullTimeCode(ms, standard));
        }
    }
}
