using MultiCameraReview.Controls.Components;
using NUnit.Framework;

namespace Tests.Client
{
    [TestFixture]
    public class ClientStartTests
    {
        [Test]
        public void LicenceStepRefusesWithoutXSAdd32()
        {
            // CheckLicense stops the start when this answers false; no XSAdd32 library is here.
            string message;
            Assert.IsFalse(ComponentLoader.ValidateLicense(out message));
            StringAssert.Contains("not valid to operate MultiReview", message);
        }
    }
}
