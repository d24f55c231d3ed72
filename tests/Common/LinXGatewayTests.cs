using System.Linq;
using MultiCameraReview.Common;
using MultiCameraReview.Common.Extensions;
using Lib.Common.Enum;
using Lib.Common.Time;
using MultiCameraReview.Core.Core;
using NUnit.Framework;
using ObroRen;

namespace Tests.Common
{
    /// <summary>
    /// The LinX servers as the program reaches them: LinXManager over the LAL object (here the
    /// stand-in), ServerManager keeping the valid servers, and the LAL callbacks coming back
    /// through LinXEventParser. Each test uses its own serial numbers because ServerManager's lists
    /// are process-wide.
    /// </summary>
    [TestFixture]
    public class LinXGatewayTests
    {
        private readonly CommonTestFiles _files = new CommonTestFiles();
        private QUAVOVEX_LALComInterfaceClass _lal;

        [SetUp]
        public void SetUp()
        {
            SessionFixture.Start(_files, MCRTimeline.Services.ApplicationState.Starting);

            _lal = new QUAVOVEX_LALComInterfaceClass();
            LinXManager.Instance.SetLalObject(_lal);
            Assert.IsTrue(LinXManager.Instance.Initialize());
        }

        [TearDown]
        public void TearDown()
        {
            _files.Restore();
        }

        private static ConfigFileRootServerConnSettingAttachedServer Attach(uint serial, string mtpcIp)
        {
            return new ConfigFileRootServerConnSettingAttachedServer { ServerID = (int)serial, ServerMtpcIp = mtpcIp, Remote = "Remote 1", RemoteID = 0 };
        }

        [Test]
        public void ADiscoveredServerThatPassesTheChecksCanBeAttached()
        {
            _lal.AddServer(3101, "XT3-A", "127.0.0.31", "127.0.0.131", "CAM A", "CAM B", "CAM C");
            var xs = _lal.AddServer(3102, "XS-B", "127.0.0.32", "127.0.0.132", "CAM A");
            xs.serverType = LAL_SERVERTYPE.LAL_SERVERTYPE_XS_6U;
            _lal.UpdateServer(xs);
            var old = _lal.AddServer(3103, "XT3-C", "127.0.0.33", "127.0.0.133", "CAM A");
            old.MulticamVersion_U32 = 0x130000;
            _lal.UpdateServer(old);

            ServerManager.DiscoverServers();

            var discovered = ServerManager.UiServerCollection.Select(s => s.ServerId).ToList();
            CollectionAssert.Contains(discovered, 3101u);
            CollectionAssert.DoesNotContain(discovered, 3102u, "XS servers are refused");
            CollectionAssert.DoesNotContain(discovered, 3103u, "servers before version 14 are refused");
            var server = ServerManager.GetServer(3101);
            Assert.AreEqual("XT3-A", server.BuildServerName());
            Assert.AreEqual("127.0.0.131", server.ServerIp);
            Assert.AreEqual("127.0.0.31", server.ServerMtpcIp);

            SessionManager.Instance.SetAttachedServer(Attach(3101, "127.0.0.31"));
            ServerManager.RefreshServer(3101);

            Assert.AreSame(server, ServerManager.GetCurrentAttachedServer());
            Assert.AreEqual("XT3-A", ServerManager.GetAttachedServerName());
            Assert.AreEqual(3, server.ChannelCount);
            Assert.AreEqual("CAM B", ServerManager.GetChannelInfo(3101, 1).Name);
            Assert.IsTrue(ServerManager.IsAttachedRemoteInPgmPrevMode(), "remote 1 of the server drives PGM/PRV");
        }

        [Test]
        public void ADiscoveredServerOutsideTheFilterIsRefused()
        {
            System.IO.File.WriteAllLines(_files.Keep("Config\\IncludedServersIPs.txt"), new[] { "127.0.0.41" });
            _lal.AddServer(3201, "XT3-A", "127.0.0.41", "127.0.0.141", "CAM A");
            _lal.AddServer(3202, "XT3-B", "127.0.0.42", "127.0.0.142", "CAM A");

            ServerManager.DiscoverServers();

            var discovered = ServerManager.UiServerCollection.Select(s => s.ServerId).ToList();
            CollectionAssert.Contains(discovered, 3201u);
            CollectionAssert.DoesNotContain(discovered, 3202u);
        }

        /// <summary>
        /// After the start, servers are not rediscovered: one that comes up or goes off the network
        /// is followed through the LAL server callback.
        /// </summary>
        [Test]
        public void AServerComingUpOrGoingOffIsFollowedThroughItsCallback()
        {
            _lal.AddServer(3701, "XT3-G", "127.0.0.91", "127.0.0.191", "CAM A");

            Assert.AreEqual("XT3-G", ServerManager.GetServerName(3701));

            _lal.RemoveServer(3701);

            Assert.IsNull(ServerManager.GetServer(3701));
        }

        /// <summary>
        /// Clips and playlists that stand on the server come back through the database callbacks:
        /// the clip at its LSMID slot, the playlist at its position, and the next free slots skip
        /// them.
        /// </summary>
        [Test]
        public void TheServerDatabaseComesBackThroughTheEventParsers()
        {
            _lal.AddServer(3301, "XT3-D", "127.0.0.51", "127.0.0.151", "CAM A", "CAM B");
            ServerManager.DiscoverServers();
            SessionManager.Instance.SetAttachedServer(Attach(3301, "127.0.0.51"));
            var server = ServerManager.GetServer(3301);
            Assert.AreEqual(1, ServerManager.GetUseablePlyPos(), "the attached server pushes its playlists when it connects");
            var clipsReady = false;
            server.OnClipDbReady = () => clipsReady = true;
            server.RefreshClipDatabase();
            Assert.IsTrue(clipsReady, "a server with no clips still reports its clip list ready");

            var create = new LAL_COMMAND_MANAGEMENT_CLIP_CREATE
            {
                sztag = new byte[40], clipSourceID = new byte[8], name = new byte[25],
                dwServerID = 3301, bSpecifyDestination = 1, dwOut = 250,
                destinationLSMID = new LAL_IDLSM { dwCamera = 'B', dwNumLsm = 1 },
                tcIn = new LAL_TIMECODE { TimecodeStandard_E = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL, Hour_U8 = 10 }
            };
            _lal.LALCreateClip(ref create);
            var playlist = new LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE { sztag = new byte[40], name = new byte[25], playlistHeaderID = new byte[13], dwServerID = 3301, bSpecifyDestination = 1, dwDestinationLSMID = 1 };
            _lal.LALCreatePlaylist(ref playlist);

            ServerManager.RefreshDataBase(3301);

            var clip = ServerManager.GetClip(3301, 1, (byte)'B');
            Assert.IsNotNull(clip, "the clip of slot 1B");
            Assert.AreEqual(250u, clip._outField);
            byte channel = (byte)'B';
            Assert.AreEqual(2u, ServerManager.GetUseableClipPos(3301, ref channel));
            Assert.IsTrue(ServerManager.IsPlayListExist(3301, 1));
            Assert.AreEqual(2, ServerManager.GetUseablePlyPos());
            Assert.AreSame(server, ServerManager.GetServer(clip._umidField));
        }
        /// <summary>
        /// A clip created through LinXManager reaches the server at a free slot of its channel and
        /// comes back through the database callback. ClipInfo builds an ArchorInfo, which holds
        /// PresentationCore fields, so this runs only where WPF is (NeedsWpf); under Mono
        /// TheServerDatabaseComesBackThroughTheEventParsers follows the same callbacks.
        /// </summary>
        [Test]
        [Category("NeedsWpf")]
        public void AClipCreatedThroughLinXManagerComesBack()
        {
            var server = AttachServer(3501, "127.0.0.71");
            var clip = new ClipInfo(ModeType.HighLight)
            {
                SourceServerId = 3501, ChannelId = (byte)'B', ClipUmid = server.GetTrainId(1), ChannelName = "CAM B",
                OverrideDefaultAutoName = true, ClipName = "GOAL",
                TcInTimeCode = new TimeCode(FrameRate.FPS_25, 2026, 12, 13, 10, 0, 0, 0, false),
                TcOutTimeCode = new TimeCode(FrameRate.FPS_25, 2026, 12, 13, 10, 0, 4, 0, false)
            };

            Assert.IsTrue(LinXManager.Instance.LalCreateClip(ref clip));

            var created = ServerManager.GetClip(3501, clip.Pos, (byte)'B');
            Assert.IsNotNull(created);
            Assert.AreEqual("GOAL", created._nameField);
            Assert.AreEqual(200u, created._outField, "4 s at 25 frames of 2 fields");
        }

        /// <summary>
        /// A playlist created through LinXManager takes the first free position of the attached
        /// server. StoryBoard holds PresentationCore fields, so this runs only where WPF is
        /// (NeedsWpf); under Mono TheServerDatabaseComesBackThroughTheEventParsers follows the same
        /// callbacks.
        /// </summary>
        [Test]
        [Category("NeedsWpf")]
        public void APlaylistCreatedThroughLinXManagerComesBack()
        {
            AttachServer(3601, "127.0.0.81");

            var storyBoard = new StoryBoard("10:00:00:00", 1, ModeType.HighLight);
            LinXManager.Instance.LalCreatePlaylist(storyBoard);

            Assert.AreEqual("PL01", storyBoard.PlstName);
            Assert.IsTrue(ServerManager.IsPlayListExist(3601, 1));
        }

        private Server AttachServer(uint serial, string mtpcIp)
        {
            _lal.AddServer(serial, "XT3-" + serial, mtpcIp, "127.0.1." + (serial % 200), "CAM A", "CAM B");
            ServerManager.DiscoverServers();
            SessionManager.Instance.SetAttachedServer(Attach(serial, mtpcIp));
            ServerManager.RefreshServer(serial);
            ServerManager.RefreshDataBase(serial);
            return ServerManager.GetServer(serial);
        }
    }
}
