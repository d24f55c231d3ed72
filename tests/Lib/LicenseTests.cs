using Lib.License;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class LicenseTests
    {
        [Test]
        public void CheckLicense_WithoutXSAdd32_AnswersInvalid()
        {
            LicenseValidateResultEventArgs result = null;

            XSAdd32Wrapper.S_CheckLicense("MultiReview", 1, 1, (sender, e) => result = e);

            Assert.IsNotNull(result);
            Assert.IsFalse(result.IsValid);
            Assert.AreEqual(0, result.DaysRemaining);
            StringAssert.Contains("not valid to operate MultiReview", result.Message);
        }
    }
}
