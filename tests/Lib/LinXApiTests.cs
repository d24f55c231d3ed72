using Lib.Common.Enum;
using Lib.Common.Time;
using Lib.LinXApi;
using NUnit.Framework;

namespace Tests.Lib
{
    /// <summary>
    /// Field arithmetic of Lib.LinXApi (through the LinxCsApi stand-in): PAL (25 fps), across the end
    /// of a second and the end of a day.
    /// </summary>
    [TestFixture]
    public class LinXApiTests
    {
        [TestCase(FrameRate.FPS_25, 24)]
        public void AddAndSubtractFields_CarryAcrossSecondAndDay(FrameRate frameRate, int lastFrame)
        {
            var endOfSecond = new TimeCode(frameRate, 2026, 12, 13, 10, 0, 0, lastFrame, true);
            var endOfYear = new TimeCode(frameRate, 2026, 12, 31, 23, 59, 59, lastFrame, true);

            var nextSecond = endOfSecond.AddFields(1);
            var newYear = endOfYear.AddFields(3);

            AssertTimeCode(new TimeCode(frameRate, 2026, 12, 13, 10, 0, 1, 0, false), nextSecond);
            AssertTimeCode(endOfSecond, nextSecond.SubtractFields(1));
            AssertTimeCode(new TimeCode(frameRate, 2027, 1, 1, 0, 0, 0, 1, false), newYear);
            AssertTimeCode(endOfYear, newYear.SubtractFields(3));
            Assert.AreEqual(3, newYear.SubtractTimeCode(endOfYear).TotalFields);
        }

        private static void AssertTimeCode(TimeCode expected, TimeCode actual)
        {
            Assert.AreEqual(Text(expected), Text(actual));
        }

        private static string Text(TimeCode t)
        {
            return string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}:{6:D2} parity {7}",
                t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Frame, t.Parity);
        }
    }
}
