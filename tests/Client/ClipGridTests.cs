using System.Linq;
using MultiCameraReview.Common;
using MultiCameraReview.Controls.Components.ViewModel.ClipGrid;
using MultiCameraReview.Core.Core.Messenger;
using NUnit.Framework;
using ObroRen;
using Tests.Common;

namespace Tests.Client
{
    /// <summary>
    /// The clip grid over the LinX servers as the program reaches them: LinXManager over the LAL
    /// stand-in, ServerManager's clip cache filled back through the event parsers.
    /// </summary>
    [TestFixture]
    public class ClipGridTests
    {
        private const uint Serial = 4101;
        private readonly CommonTestFiles _files = new CommonTestFiles();

        [TearDown]
        public void TearDown()
        {
            _files.Restore();
        }

        [Test]
        public void GridShowsTheServerClipsOfItsPageAndBank()
        {
            _files.Keep("Config\\MCR.ConfigFile.cfg");
            _files.Keep("Config\\MCR.ConfigFile.bak");
            _files.Keep("Config\\IncludedServersIPs.txt");
            System.IO.File.Delete(CommonTestFiles.PathOf("Config\\IncludedServersIPs.txt"));
            MessageSender.Initialize(new MultireviewMessenger());
            PlayerConfigurationManager.Instance = new PlayerConfigurationManager();
            SessionManager.Instance = new SessionManager();
            SessionManager.Instance.LoadNewSession(false);
            var lal = new QUAVOVEX_LALComInterfaceClass();
            LinXManager.Instance.SetLalObject(lal);
            Assert.IsTrue(LinXManager.Instance.Initialize());
            lal.AddServer(Serial, "XT3-G", "127.0.0.61", "127.0.0.161", "CAM A", "CAM B");
            ServerManager.DiscoverServers();
            // Clip 2 of page 1, bank 3 on camera B (LSM position 132).
            var create = new LAL_COMMAND_MANAGEMENT_CLIP_CREATE
            {
                sztag = new byte[40], clipSourceID = new byte[8], name = new byte[25],
                dwServerID = Serial, bSpecifyDestination = 1, dwOut = 250,
                destinationLSMID = new LAL_IDLSM { dwCamera = 'B', dwNumLsm = 132 },
                tcIn = new LAL_TIMECODE { TimecodeStandard_E = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL, Hour_U8 = 10 }
            };
            lal.LALCreateClip(ref create);
            ServerManager.RefreshDataBase(Serial);

            try
            {
                var grid = new ClipGrid(SessionManager.Instance, new ServerManager()) { ServerId = Serial, Page = 1, Bank = 3 };
                grid.RefreshClips(false);

                var cell = grid.Clips.Clips.Single(c => c.Duration != 0);
                Assert.AreEqual(2, cell.Index);
                Assert.AreEqual('B', cell.Channel);
                Assert.AreEqual("00:05", cell.GetDurationAsString());
                Assert.IsFalse(grid.IsLoading);

                grid.Bank = 4;
                Assert.IsTrue(grid.Clips.Clips.All(c => c.Duration == 0), "bank 4 holds no clip");
            }
            finally
            {
                // ServerManager's lists are process-wide: the clip leaves them again.
                var clip = ServerManager.GetClip(Serial, 132, (byte)'B');
                var remove = new LAL_COMMAND_MANAGEMENT_CLIP_REMOVE { sztag = new byte[40], clipID = System.Text.Encoding.ASCII.GetBytes(clip._umidField), dwServerID = Serial };
                lal.LALDeleteClip(ref remove);
            }
        }
    }
}
