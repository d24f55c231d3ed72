using System.IO;
using System.Linq;
using System.Text;
using MCRTimeline.Services;
using MultiCameraReview.Client;
using MultiCameraReview.Common;
using MultiCameraReview.Controls.Components;
using MultiCameraReview.Controls.Components.ViewModel.ClipGrid;
using NUnit.Framework;
using ObroRen;
using Tests.Common;

namespace Tests.Client
{
    /// <summary>
    /// The clip grid over the LinX servers as the program reaches them: the start's steps
    /// (Bootstrap, LinXManager over the LAL stand-in, the last session), ServerManager's clip cache
    /// filled back through the event parsers. Each test has its own server: ServerManager's lists
    /// are process-wide.
    /// </summary>
    [TestFixture]
    public class ClipGridTests
    {
        private readonly CommonTestFiles _files = new CommonTestFiles();
        private QUAVOVEX_LALComInterfaceClass _lal;
        private ApplicationState _state;

        [SetUp]
        public void SetUp()
        {
            _state = ApplicationSession.RealTimeApplicationState;
            foreach (var file in SessionFixture.SessionFiles)
            {
                _files.Keep(file);
            }
            File.Delete(CommonTestFiles.PathOf("Config\\IncludedServersIPs.txt"));
            File.Delete(CommonTestFiles.PathOf("Config\\MCR.ConfigFile.cfg"));
            MultireviewInstaller.Bootstrap();
            _lal = new QUAVOVEX_LALComInterfaceClass();
            LinXManager.Instance.SetLalObject(_lal);
            Assert.IsTrue(LinXManager.Instance.Initialize());
        }

        [TearDown]
        public void TearDown()
        {
            _files.Restore();
            ApplicationSession.RealTimeApplicationState = _state;
        }

        /// <summary>
        /// A new process's start: OnStartup's session step, the main window's clip grid, then the
        /// Running state that LoadMainContent sets once the window is shown.
        /// </summary>
        private static ClipGrid LoadMainContent()
        {
            ApplicationSession.RealTimeApplicationState = ApplicationState.Starting;
            ComponentLoader.LoadLastSession();
            var grid = new ClipGrid(SessionManager.Instance, new ServerManager());
            ApplicationSession.RealTimeApplicationState = ApplicationState.Running;
            return grid;
        }

        private void AddClips(uint serial, params string[] positions)
        {
            _lal.AddServer(serial, "XT3-" + serial, "127.0.0." + (serial % 100 + 60), "127.0.1." + (serial % 100 + 60), "CAM A", "CAM B");
            ServerManager.DiscoverServers();
            foreach (var position in positions)
            {
                var create = new LAL_COMMAND_MANAGEMENT_CLIP_CREATE
                {
                    sztag = new byte[40], clipSourceID = new byte[8], name = Encoding.ASCII.GetBytes(position.PadRight(25, '\0')),
                    dwServerID = serial, bSpecifyDestination = 1, dwOut = 250,
                    destinationLSMID = new LAL_IDLSM { dwCamera = position[3], dwNumLsm = uint.Parse(position.Substring(0, 3)) },
                    tcIn = new LAL_TIMECODE { TimecodeStandard_E = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL, Hour_U8 = 10 }
                };
                _lal.LALCreateClip(ref create);
            }
            ServerManager.RefreshDataBase(serial);
        }

        /// <summary>
        /// The grid the user left (server, page 1, bank 3) is written at the exit and shown at the
        /// next start, with both clips of that bank.
        /// </summary>
        [Test]
        public void TheNextStartShowsTheGridTheLastRunLeft()
        {
            AddClips(4101, "131A", "132B");
            try
            {
                var grid = LoadMainContent();
                grid.ServerId = 4101;
                grid.Page = 1;
                grid.Bank = 3;
                // What the exit listener does.
                SessionManager.Instance.FlushSession();

                MultireviewInstaller.Bootstrap();
                grid = LoadMainContent();
                grid.RefreshClips(false);

                Assert.AreEqual(4101u, grid.ServerId);
                Assert.AreEqual(1, grid.Page);
                Assert.AreEqual(3, grid.Bank);
                var cells = grid.Clips.Clips.Where(c => c.Duration != 0).Select(c => c.Name + "@" + c.Index + c.Channel);
                CollectionAssert.AreEquivalent(new[] { "131A@1A", "132B@2B" }, cells);
                Assert.AreEqual("00:05", grid.Clips.Clips.First(c => c.Duration != 0).GetDurationAsString());
            }
            finally
            {
                _lal.RemoveServer(4101);
            }
        }

        /// <summary>
        /// Renaming and deleting one of two clips leaves the other as it was. ClipGrid hands the
        /// clip to LinXManager as a ClipInfo, which holds PresentationCore fields (NeedsWpf).
        /// </summary>
        [Test]
        [Category("NeedsWpf")]
        public void RenamingAndDeletingOneClipLeavesTheOther()
        {
            AddClips(4102, "111A", "112B");
            try
            {
                var grid = LoadMainContent();
                grid.ServerId = 4102;
                grid.Page = 1;
                grid.Bank = 1;
                var first = grid.Clips.Clips.Single(c => c.Name == "111A");

                Assert.IsTrue(grid.RenameClip(first, "GOAL"));
                Assert.AreEqual("GOAL", ServerManager.GetClip(4102, 111, (byte)'A')._nameField);
                Assert.AreEqual("112B", ServerManager.GetClip(4102, 112, (byte)'B')._nameField);

                Assert.IsTrue(grid.DeleteClip(first));
                Assert.IsNull(ServerManager.GetClip(4102, 111, (byte)'A'));
                Assert.AreEqual("112B", ServerManager.GetClip(4102, 112, (byte)'B')._nameField);
            }
            finally
            {
                _lal.RemoveServer(4102);
            }
        }
    }
}
