using MultiCameraReview.Core.SinglnstanceWrapper;
using NUnit.Framework;

namespace Tests.Core
{
    [TestFixture]
    public class SingleInstanceWrapperTests
    {
        [Test]
        public void FirstStartRunsTheApplication_ASecondStartRunsAlreadyRunning()
        {
            string first = null;
            string second = null;

            SingleInstanceWrapper.InitializeAsFirstInstance(() => first = "started", () => first = "already running");
            SingleInstanceWrapper.InitializeAsFirstInstance(() => second = "started", () => second = "already running");

            Assert.AreEqual("started", first);
            Assert.AreEqual("already running", second);
        }
    }
}
