using Lib.Common.Enum;
using Lib.Common.Time;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class TimeCodeAssistantTests
    {
        [Test]
        public void SecondFieldIsKeptWhereTheLow32BitsOfTheCountPass2To31()
        {
            var fields = TimeCodeAssistant.GetTotalFiledsForTimeCode(2025, 6, 1, 10, 0, 0, 0, true, FrameRate.PAL);

            Assert.AreEqual("2025-06-01 10:00:00:00.", TimeCode.FromTotalFields(fields, FrameRate.PAL).ToString());
        }
    }
}
