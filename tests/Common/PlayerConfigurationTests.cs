using System.Linq;
using MCRTimeline.Services;
using MultiCameraReview.Common;
using NUnit.Framework;
using ObroRen;

namespace Tests.Common
{
    /// <summary>
    /// The basket of recorders the player pages are built from: every channel of the discovered
    /// servers, with its name and timecode from the server's channel info.
    /// </summary>
    [TestFixture]
    public class PlayerConfigurationTests
    {
        private readonly CommonTestFiles _files = new CommonTestFiles();

        [SetUp]
        public void SetUp()
        {
            SessionFixture.Start(_files, ApplicationState.Starting);
        }

        [TearDown]
        public void TearDown()
        {
            _files.Restore();
        }

        [Test]
        public void TheBasketHoldsTheChannelsOfTheDiscoveredServers()
        {
            var lal = new QUAVOVEX_LALComInterfaceClass();
            lal.AddServer(3401, "XT3-E", "127.0.0.61", "127.0.0.161", "CAM A", "CAM B");
            LinXManager.Instance.SetLalObject(lal);
            LinXManager.Instance.Initialize();
            ServerManager.DiscoverServers();

            PlayerConfigurationManager.Instance.BuildConfigurateBasket();

            var basket = PlayerConfigurationManager.Instance.PlayerConfigrautionBasket;
            var recorders = basket.GetBusketRecorders().Where(r => r.Item2 == 3401).ToList();
            CollectionAssert.AreEqual(new[] { 0, 1 }, recorders.Select(r => r.Item3));
            var camera = basket.m_Cameras[recorders[1].Item1].stCameraInfo;
            Assert.AreEqual("CAM B", StringHelper.GetStringFromSByte(camera.m_szChannelName.Select(b => (sbyte)b).ToArray()));
            Assert.AreEqual("127.0.0.161", StringHelper.GetStringFromSByte(camera.m_szServerIP.Select(b => (sbyte)b).ToArray()));
            Assert.AreNotEqual(0, camera.m_stTimeCode.m_dwTCYear, "the recorder's timecode comes from the channel info");
        }
    }
}
