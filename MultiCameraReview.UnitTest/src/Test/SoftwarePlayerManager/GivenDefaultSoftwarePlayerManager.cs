/*
 * Specifies, as NUnit fixtures, how SoftwarePlayerManager opens clips and handles player commands,
 * with every collaborator replaced by an NSubstitute mock. The fixtures nest, and each one derives
 * from the class that contains it. Each override of Given calls base.Given() first, so a fixture's
 * setup is its parent's setup plus its own stubs, and one When per leaf triggers the behaviour.
 * The media player factory always hands back the same player and window mocks, so calls the
 * manager makes on what it creates can be checked directly. One branch covers View with found or
 * missing servers, virtual or created clips and optional marks; the other covers Execute,
 * IsVisible and GoToTc with the window shown or hidden.
 */
namespace MultiCameraReview.Test.SoftwarePlayerManager
{
    using System;
    using System.Windows.Controls;

    using Controls.Commands;
    using Controls.Components;
    using Core.Core;
    using Core.MediaToolKit.LayerManager;
    using Controls.Components.PreviewPlayer;
    using Controls.Components.View.PreviewPlayer;
    using Common;
    using Core.Core.Messenger;
    using Controls.Monitoring;
    using Controls;
    using Controls.Components.ViewModel;
    using Controls.Components.ViewModel.Player;
    using Lib.Common.Enum;
    using Lib.Common.Time;
    using NUnit.Framework;
    using NSubstitute;
    using Common.Message;
    using DataModel.Control;

    /// <summary>
    /// RequiresSTA runs the fixture on a single-threaded apartment thread, which WPF types such as
    /// UserControl need; every nested fixture repeats both attributes.
    /// </summary>
    [TestFixture]
    [RequiresSTA]
    public class GivenDefaultSoftwarePlayerManager : GivenWhenThen
    {
        /// <summary>
        /// UI-side collaborators handed to the manager's constructor; tests stub their return
        /// values or check the calls made on them.
        /// </summary>
        private IPlayerFeedBackInvoker playerFeedBackInvoker;
        private IMCRCommands mcrCommands;
        private IPlayerApp playerApp;
        private IComponentsPresenter componentsPresenter;
        private ITimeCodeComponentsViewModel timeCodeComponentsViewModel;

        /// <summary>
        /// Server, messaging, resource and media collaborators; mrMediaPlayer and
        /// mrMediaPlayerWindow are the objects the factory stub returns, so most assertions target
        /// them.
        /// </summary>
        private IServerManager serverManager;
        private IMultireviewMessenger messenger;
        private IResourceManager resourceManager;
        private IMultireviewMediaPlayer mrMediaPlayer;
        private IMultireviewMediaPlayerWindow mrMediaPlayerWindow;
        private IMultireviewMediaPlayerFactory mediaPlayerFactory;
        private ISessionManager sessionManager;
        
        /// <summary>
        /// The real object under test, rebuilt in every Given so no state carries over between
        /// fixtures.
        /// </summary>
        private SoftwarePlayerManager softwarePlayerManager;
        private IPlayerHostViewModel playerHostViewModel;
        private IDataAccessMonitoring dataAccessMonitoring;

        /// <summary>
        /// Root setup: creates a fresh substitute for each dependency, points the factory at the
        /// shared player and window, then constructs the manager.
        /// </summary>
        public override void Given()
        {
            this.playerFeedBackInvoker = Substitute.For<IPlayerFeedBackInvoker>();
            this.mcrCommands = Substitute.For<IMCRCommands>();
            this.playerApp = Substitute.For<IPlayerApp>();
            this.componentsPresenter = Substitute.For<IComponentsPresenter>();
            this.timeCodeComponentsViewModel = Substitute.For<ITimeCodeComponentsViewModel>();
            // A real DurationUiEntity is set on the view model substitute; NSubstitute keeps a set
            // property value, so the manager reads this instance back.
            this.timeCodeComponentsViewModel.DurationUiEntity = new DurationUiEntity();
            
            this.serverManager = Substitute.For<IServerManager>();
            this.messenger = Substitute.For<IMultireviewMessenger>();
            this.resourceManager = Substitute.For<IResourceManager>();
            this.mrMediaPlayer = Substitute.For<IMultireviewMediaPlayer>();
            this.mrMediaPlayerWindow = Substitute.For<IMultireviewMediaPlayerWindow>();
            this.sessionManager = Substitute.For<ISessionManager>();
            this.mediaPlayerFactory = Substitute.For<IMultireviewMediaPlayerFactory>();
            this.playerHostViewModel = Substitute.For<IPlayerHostViewModel>();
            this.dataAccessMonitoring = Substitute.For<IDataAccessMonitoring>();

            // Each CreateWindow call returns the same window mock, so Show and IsVisible checks
            // see whatever window the manager opens.
            mediaPlayerFactory.CreateWindow().Returns(mrMediaPlayerWindow);
            // Arg.Any<string>() matches any player name, including null, so every player the
            // manager creates is this one mock.
            mediaPlayerFactory.CreatePlayer(Arg.Any<string>()).Returns(mrMediaPlayer);

            // The constructor takes the mocks in this order; changing the signature means updating
            // this call for every fixture.
            softwarePlayerManager = new SoftwarePlayerManager(
                playerFeedBackInvoker,
                mcrCommands, 
                playerApp, 
                componentsPresenter,
                timeCodeComponentsViewModel,
                serverManager,
                messenger,
                resourceManager,
                mediaPlayerFactory, 
                sessionManager,
                playerHostViewModel, 
                dataAccessMonitoring)
            {
                IsRecorderOrClipAlreadyLoaded = true
            };
        }

        /// <summary>
        /// Adds one clip description in playlist mode; the fields hold the expected argument values
        /// that the nested assertions compare against.
        /// </summary>
        [TestFixture]
        [RequiresSTA]
        public class GivenClipInfo : GivenDefaultSoftwarePlayerManager
        {
            /// <summary>
            /// The in and out timecodes use the same frame rate and differ only in their last two
            /// components, so in and out stay distinct values in the expectations.
            /// </summary>
            internal TimeCode tcIn = new TimeCode(FrameRate.FR2997, 2010, 10, 10, 10, 10, 10, 10, false);
            internal TimeCode tcOut = new TimeCode(FrameRate.FR2997, 2010, 10, 10, 10, 10, 20, 20, false);
            internal string clipName = "ClipName";
            internal string imagePath = "imgPath";
            internal string storyboardId = "sbId";
            /// <summary>
            /// The IP the clip and the found server both carry; QueueOpenTrain and QueueOpenClip
            /// are expected to receive exactly this string.
            /// </summary>
            internal string serverIp = "127.0.0.1";
            internal string traindId = "traindId";
            internal int page = 1;
            internal int pageIndex = 1;
            internal int sbIndex = 1;
            /// <summary>
            /// Stored as a byte but expected as (char)channelId, so for 1 the player must receive
            /// the character with code 1, not the digit '1'.
            /// </summary>
            internal byte channelId = 1;

            internal ClipInfo clipInfo;

            public override void Given()
            {
                base.Given();

                // Replaces a static singleton that is separate from the sessionManager passed to
                // the constructor; it stays replaced after the fixture ends, and the manager can
                // read the current mode through it.
                SessionManager.Instance = Substitute.For<ISessionManager>();
                SessionManager.Instance.GetCurrentMode().Returns(ModeType.Playlist);

                // ClipInfo is a class, so the substitute is built through its constructor with
                // these arguments; only virtual members are intercepted and the rest run as
                // written.
                this.clipInfo = Substitute.For<ClipInfo>(ModeType.Playlist, clipName, page, pageIndex, tcIn, sbIndex,
                    imagePath, storyboardId, serverIp, traindId);
                // Out timecode and channel are set after construction because the constructor call
                // above takes only the in timecode.
                clipInfo.TcOutTimeCode = tcOut;
                clipInfo.ChannelId = channelId;
            }

            /// <summary>
            /// Makes server lookup succeed, which is the condition under which View is expected to
            /// open media and activate the manager.
            /// </summary>
            [TestFixture]
            [RequiresSTA]
            public class GivenFoundServer : GivenClipInfo
            {
                public override void Given()
                {
                    base.Given();
                    
                    // Sets the clip's IP to match the server so the IP passed on to the player is
                    // the same whichever of the two it is read from.
                    clipInfo.ServerIp = serverIp;

                    var server = Substitute.For<Server>();
                    server.ServerIp = serverIp;
                    // The lambda form builds the return value on each call, and Arg.Any makes
                    // every IP resolve to this one server.
                    this.serverManager.GetServerByIpM(Arg.Any<string>()).Returns(info => server);
                }

                /// <summary>
                /// CreatedSuccess false marks the clip as not yet created; the nested fixtures
                /// expect View to open it as a train from the channel, not as a clip.
                /// </summary>
                [TestFixture]
                [RequiresSTA]
                public class GivenVirtualClip : GivenFoundServer
                {
                    public override void Given()
                    {
                        base.Given();

                        // Set after base.Given(), so it overrides whatever the ClipInfo
                        // constructor set.
                        this.clipInfo.CreatedSuccess = false;
                    }

                    [TestFixture]
                    [RequiresSTA]
                    public class WhenViewClipWithMarkIn : GivenVirtualClip
                    {
                        internal string markIn = "markIn";

                        public override async void When()
                        {
                            // Only a mark-in is given, so it should be the train's start and the
                            // fourth argument should be null.
                            await this.softwarePlayerManager.View(clipInfo, markIn);
                        }

                        [Test]
                        public void ThenShouldHideMarkerBar()
                        {
                            // MarkerManager is an auto-created substitute, so HasMarkersBar reads
                            // false unless the manager assigns it true.
                            Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                        }

                        [Test]
                        public void ThenShouldQueueOpenTrain()
                        {
                            // Checks the exact arguments: the server IP, the channel cast to char,
                            // the given mark-in and null; any other values fail the check.
                            this.mrMediaPlayer.Received().QueueOpenTrain(serverIp, (char)channelId, markIn, null);
                        }

                        [Test]
                        public void ThenShouldShowplayer()
                        {
                            // Any UserControl is accepted, so this checks only that the window was
                            // shown, not which view it hosts.
                            this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                        }
                    }

                    [TestFixture]
                    [RequiresSTA]
                    public class WhenViewClipWithoutMarkIn : GivenVirtualClip
                    {
                        public override async void When()
                        {
                            // No marks are given, so the train start should fall back to the
                            // clip's own in point.
                            await this.softwarePlayerManager.View(clipInfo);
                        }

                        [Test]
                        public void ThenShouldHideMarkerBar()
                        {
                            Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                        }

                        [Test]
                        public void ThenShouldQueueOpenTrain()
                        {
                            // clipInfo.TcIn is read from the clip at assertion time, so the
                            // expectation follows the tcIn supplied to the ClipInfo constructor.
                            this.mrMediaPlayer.Received().QueueOpenTrain(serverIp, (char)channelId, clipInfo.TcIn, null);
                        }

                        [Test]
                        public void ThenShouldShowplayer()
                        {
                            this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                        }
                    }
                }    

                /// <summary>
                /// CreatedSuccess true; whether View then opens a clip or a train depends on Pos,
                /// as the two nested branches show.
                /// </summary>
                [TestFixture]
                [RequiresSTA]
                public class GivenNonVirtualClip : GivenFoundServer
                {
                    public override void Given()
                    {
                        base.Given();

                        this.clipInfo.CreatedSuccess = true;
                    }

                    /// <summary>
                    /// A non-zero Pos; with it the tests expect View to open the stored clip by its
                    /// identifier.
                    /// </summary>
                    [TestFixture]
                    [RequiresSTA]
                    public class GivenLSMID : GivenNonVirtualClip
                    {
                        internal string lsmid;

                        public override void Given()
                        {
                            base.Given();
                            
                            this.clipInfo.Pos = 1000;
                            // LSMID is read only after Pos is set, so the expected identifier is
                            // whatever ClipInfo produces for Pos 1000.
                            lsmid = this.clipInfo.LSMID;
                        }

                        [TestFixture]
                        [RequiresSTA]
                        public class WhenViewClipWithMarkInAndMarkOut : GivenLSMID
                        {
                            internal string markIn = "markIn";
                            internal string markOut = "markIn";

                            public override async void When()
                            {
                                // Both marks are passed, so they should reach QueueOpenClip
                                // unchanged as its in and out arguments.
                                await this.softwarePlayerManager.View(clipInfo, markIn, markOut);
                            }

                            [Test]
                            public void ThenShouldNotShowMarkerBar()
                            {
                                Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                            }

                            [Test]
                            public void ThenShouldQueueOpenClip()
                            {
                                // Opening by identifier rather than by channel; the IP, identifier
                                // and both marks must match exactly.
                                this.mrMediaPlayer.Received().QueueOpenClip(serverIp, lsmid, markIn, markOut);
                            }

                            [Test]
                            public void ThenShouldShowplayer()
                            {
                                this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                            }
                        }

                        [TestFixture]
                        [RequiresSTA]
                        public class WhenViewClipWithMarkIn : GivenLSMID
                        {
                            internal string markIn = "markIn";

                            public override async void When()
                            {
                                // Only a mark-in is given, so the out point should come from the
                                // clip itself.
                                await this.softwarePlayerManager.View(clipInfo, markIn);
                            }

                            [Test]
                            public void ThenShouldNotShowMarkerBar()
                            {
                                Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                            }

                            [Test]
                            public void ThenShouldQueueOpenClip()
                            {
                                // Shows the fallback for a missing mark-out: the given mark-in
                                // paired with clipInfo.TcOut.
                                this.mrMediaPlayer.Received().QueueOpenClip(serverIp, lsmid, markIn, clipInfo.TcOut);
                            }

                            [Test]
                            public void ThenShouldShowplayer()
                            {
                                this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                            }
                        }

                        [TestFixture]
                        [RequiresSTA]
                        public class WhenViewClipWithoutMarkIn : GivenLSMID
                        {
                            public override async void When()
                            {
                                // Neither mark is given, so both bounds should come from the clip.
                                await this.softwarePlayerManager.View(clipInfo);
                            }

                            [Test]
                            public void ThenShouldNotShowMarkerBar()
                            {
                                Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                            }

                            [Test]
                            public void ThenShouldQueueOpenClip()
                            {
                                // With no marks, the in and out points both come from
                                // clipInfo.TcIn and clipInfo.TcOut.
                                this.mrMediaPlayer.Received().QueueOpenClip(serverIp, lsmid, clipInfo.TcIn, clipInfo.TcOut);
                            }

                            [Test]
                            public void ThenShouldShowplayer()
                            {
                                this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                            }
                        }
                    }

                    /// <summary>
                    /// Pos 0 on a created clip; the nested tests expect the train path, as for a
                    /// virtual clip, not QueueOpenClip.
                    /// </summary>
                    [TestFixture]
                    [RequiresSTA]
                    public class GivenNoLSMID : GivenNonVirtualClip
                    {
                        internal string lsmid;

                        public override void Given()
                        {
                            base.Given();
                            
                            this.clipInfo.Pos = 0;
                            // Captured the same way as with a non-zero Pos, though no test in this
                            // branch uses it.
                            lsmid = this.clipInfo.LSMID;
                        }

                        [TestFixture]
                        [RequiresSTA]
                        public class WhenViewClipWithMarkIn : GivenNoLSMID
                        {
                            internal string markIn = "markIn";

                            public override async void When()
                            {
                                await this.softwarePlayerManager.View(clipInfo, markIn);
                            }

                            [Test]
                            public void ThenShouldNotShowMarkerBar()
                            {
                                Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                            }

                            [Test]
                            public void ThenShouldQueueOpenTrain()
                            {
                                // The channel is read back from clipInfo.ChannelId, which Given
                                // set to channelId, so it equals the virtual-clip expectation.
                                this.mrMediaPlayer.Received()
                                    .QueueOpenTrain(serverIp, (char) clipInfo.ChannelId, markIn, null);
                            }

                            [Test]
                            public void ThenShouldShowplayer()
                            {
                                this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                            }
                        }

                        [TestFixture]
                        [RequiresSTA]
                        public class WhenViewClipWithoutMarkIn : GivenNoLSMID
                        {
                            public override async void When()
                            {
                                await this.softwarePlayerManager.View(clipInfo);
                            }

                            [Test]
                            public void ThenShouldNotShowMarkerBar()
                            {
                                Assert.IsFalse(mrMediaPlayer.MarkerManager.HasMarkersBar);
                            }

                            [Test]
                            public void ThenShouldQueueOpenTrain()
                            {
                                // Without a mark-in, the train starts at the clip's in timecode.
                                this.mrMediaPlayer.Received()
                                    .QueueOpenTrain(serverIp, (char) clipInfo.ChannelId, clipInfo.TcIn, null);
                            }

                            [Test]
                            public void ThenShouldShowplayer()
                            {
                                this.mrMediaPlayerWindow.Received().Show(Arg.Any<UserControl>());
                            }
                        }
                    }
                }

                /// <summary>
                /// Covers only activation: once the server is found, View should leave IsActive
                /// true whatever kind of clip it opens.
                /// </summary>
                [TestFixture]
                [RequiresSTA]
                public class WhenViewClip : GivenFoundServer
                {
                    public override async void When()
                    {
                        await this.softwarePlayerManager.View(clipInfo);
                    }

                    [Test]
                    public void ThenShouldActivateWindow()
                    {
                        Assert.IsTrue(softwarePlayerManager.IsActive);
                    }
                }
            }

            /// <summary>
            /// Server lookup fails; the tests expect View to open nothing and leave the manager
            /// inactive.
            /// </summary>
            [TestFixture]
            [RequiresSTA]
            public class GivenClipInfoWithNotFoundServer : GivenClipInfo
            {
                public override void Given()
                {
                    base.Given();
                    // Returns null for any IP, so the manager has no server to open media from.
                    this.serverManager.GetServerByIpM(Arg.Any<string>()).Returns(info => null);
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenView : GivenClipInfoWithNotFoundServer
                {
                    public override async void When()
                    {
                        await this.softwarePlayerManager.View(clipInfo);
                    }

                    [Test]
                    public void ThenShouldNotActivateWindow()
                    {
                        Assert.IsFalse(softwarePlayerManager.IsActive);
                    }

                    [Test]
                    public void ThenShouldNotQueueTrain()
                    {
                        // WithAnyArgs ignores the matchers, so any QueueOpenTrain call fails this
                        // check; the matchers only pick the five-argument overload.
                        this.mrMediaPlayer.DidNotReceiveWithAnyArgs()
                            .QueueOpenTrain(Arg.Any<string>(), Arg.Any<char>(), Arg.Any<string>(), Arg.Any<string>(), Arg.Any<bool>());
                    }

                    [Test]
                    public void ThenShouldNotQueueClip()
                    {
                        // The same check for QueueOpenClip: any call with any arguments counts as
                        // a failure.
                        this.mrMediaPlayer.DidNotReceiveWithAnyArgs()
                            .QueueOpenClip(Arg.Any<string>(), Arg.Any<string>(), Arg.Any<string>(), Arg.Any<string>());
                    }
                }
            }
        }

        /// <summary>
        /// Shows the player before each test so that Execute, IsVisible and GoToTc run against a
        /// shown window.
        /// </summary>
        [TestFixture]
        [RequiresSTA]
        public class GivenSoftwarePlayerVisible : GivenDefaultSoftwarePlayerManager
        {
            public override void Given()
            {
                base.Given();

                // Stubbed before ShowAsync so the window already reports itself visible while it
                // is being shown.
                this.mrMediaPlayerWindow.IsVisible.Returns(true);

                // Wait() blocks until ShowAsync completes, so the nested When always starts after
                // the show has finished.
                this.softwarePlayerManager.ShowAsync(true).Wait();
            }

            [TestFixture]
            [RequiresSTA]
            public class GivenNotNearLive : GivenSoftwarePlayerVisible
            {
                public override void Given()
                {
                    base.Given();

                    // Not near live; in this state the transport, frame and mark commands below
                    // are expected to run and report themselves handled.
                    this.mrMediaPlayer.IsNearLive.Returns(false);
                    // Repeats the parent's IsVisible stub; the later configuration wins, and both
                    // return true.
                    mrMediaPlayerWindow.IsVisible.Returns(true);
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandFastForward : GivenNotNearLive
                {
                    public override void When()
                    {
                        // The return value is not kept here; the only check is that FastForward
                        // reached the player.
                        this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.FastForward, null));
                    }

                    [Test]
                    public void ThenShouldExecuteFastForward()
                    {
                        this.mrMediaPlayer.Received().FastForward();
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandFastRewind : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        // Execute returns whether the manager handled the command; every command
                        // in this branch should report true.
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.FastRewind, null));
                    }

                    [Test]
                    public void ThenShouldExecuteFastRewind()
                    {
                        this.mrMediaPlayer.Received().FastRewind();
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandNextFrame : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.NextFrame, null));
                    }

                    [Test]
                    public void ThenShouldExecuteGoToNextFrame()
                    {
                        // Frame stepping moves by exactly one frame; a different count fails the
                        // check.
                        this.mrMediaPlayer.Received().GoToNextFrame(1);
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandPreviousFrame : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.PreviousFrame, null));
                    }

                    [Test]
                    public void ThenShouldExecuteGoToPreviousFrame()
                    {
                        // Stepping back also uses a count of one.
                        this.mrMediaPlayer.Received().GoToPreviousFrame(1);
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandMarkOut : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.MarkOut, null));
                    }

                    [Test]
                    public void ThenShouldExecuteMarkOut()
                    {
                        // Marks go to the player's MarkerManager, not to the player itself.
                        mrMediaPlayer.MarkerManager.Received().MarkOut();
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandMarkIn : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.MarkIn, null));
                    }

                    [Test]
                    public void ThenShouldExecuteMarkIn()
                    {
                        // MarkIn is checked the same way, on the auto-created MarkerManager
                        // substitute.
                        mrMediaPlayer.MarkerManager.Received().MarkIn();
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandGoToOut : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        // GoToOut should map to the player's GoToEnd.
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.GoToOut, null));
                    }

                    [Test]
                    public void ThenShouldExecuteGoToEnd()
                    {
                        this.mrMediaPlayer.Received().GoToEnd();
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommandGoToIn : GivenNotNearLive
                {
                    private bool isCommandExecuted;

                    public override void When()
                    {
                        // GoToIn should map to the player's GoToStart.
                        this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.GoToIn, null));
                    }

                    [Test]
                    public void ThenShouldExecuteGoToStart()
                    {
                        this.mrMediaPlayer.Received().GoToStart();
                    }

                    [Test]
                    public void ThenShouldHandleCommand()
                    {
                        Assert.IsTrue(isCommandExecuted);
                    }
                }

                /// <summary>
                /// The Play command depends on the presenter's current state; this branch sets the
                /// state to PlayerState.Data.
                /// </summary>
                [TestFixture]
                [RequiresSTA]
                public class GivenPlayState : GivenNotNearLive
                {
                    public override void Given()
                    {
                        base.Given();

                        // In Data state the same Play command is expected to pause, so Play acts
                        // as a toggle decided by this state.
                        this.componentsPresenter.GetCurrentState().Returns(PlayerState.Data);
                    }

                    [TestFixture]
                    [RequiresSTA]
                    public class WhenExecuteCommandPlayPause : GivenPlayState
                    {
                        private bool isCommandExecuted;

                        public override void When()
                        {
                            this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.Play, null));
                        }

                        [Test]
                        public void ThenShouldHandleCommand()
                        {
                            Assert.True(isCommandExecuted);
                        }

                        [Test]
                        public void ThenShouldExecutePauseCommand()
                        {
                            this.mrMediaPlayer.Received().Pause();
                        }
                    }
                }

                /// <summary>
                /// With the presenter in Pause state, the same Play command is expected to resume
                /// playback.
                /// </summary>
                [TestFixture]
                [RequiresSTA]
                public class GivenPauseState : GivenNotNearLive
                {
                    public override void Given()
                    {
                        base.Given();

                        // Pause state is the other side of the toggle: Play must reach the
                        // player's Play, not Pause.
                        this.componentsPresenter.GetCurrentState().Returns(PlayerState.Pause);
                    }

                    [TestFixture]
                    [RequiresSTA]
                    public class WhenExecuteCommandPlay : GivenPauseState
                    {
                        private bool isCommandExecuted;

                        public override void When()
                        {
                            this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.Play, null));
                        }

                        [Test]
                        public void ThenShouldHandleCommand()
                        {
                            Assert.True(isCommandExecuted);
                        }

                        [Test]
                        public void ThenShouldExecutePlayCommand()
                        {
                            this.mrMediaPlayer.Received().Play();
                        }
                    }
                }
            }

            /// <summary>
            /// The player reports being near live; here a command that is handled when not near
            /// live is expected to be refused.
            /// </summary>
            [TestFixture]
            [RequiresSTA]
            public class GivenNearLive : GivenSoftwarePlayerVisible
            {
                public override void Given()
                {
                    base.Given();

                    // Overrides the default false that an unstubbed bool property would return.
                    this.mrMediaPlayer.IsNearLive.Returns(true);
                }

                [TestFixture]
                [RequiresSTA]
                public class WhenExecuteCommand : GivenNearLive
                {
                    private bool isCommandNotExecuted;

                    public override void When()
                    {
                        // Play is refused near live, so Execute should return false; the field
                        // name states what the test expects.
                        this.isCommandNotExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.Play, null));
                    }

                    [Test]
                    public void ThenShouldNotHandleCommand()
                    {
                        Assert.False(isCommandNotExecuted);
                    }
                }
            }

            /// <summary>
            /// Return is not reported as handled, but it is expected to leave the manager inactive.
            /// </summary>
            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandReturn : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                public override void When()
                {
                    // Execute returns false for Return, yet the command still changes IsActive.
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.Return, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }

                [Test]
                public void ThenShouldDesactivate()
                {
                    Assert.False(softwarePlayerManager.IsActive);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandE2E : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                public override void When()
                {
                    // E2E behaves like Return: it reports false and leaves the manager inactive.
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.E2E, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }

                [Test]
                public void ThenShouldDesactivate()
                {
                    Assert.False(softwarePlayerManager.IsActive);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandServerMark : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                /// <summary>
                /// The remaining commands in this branch are expected to return false and leave the
                /// player untouched.
                /// </summary>
                public override void When()
                {
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.ServerMark, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandMark : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                public override void When()
                {
                    // Mark is checked apart from ServerMark and the MarkIn and MarkOut commands;
                    // each has its own expectation.
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.Mark, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandNextCue : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                public override void When()
                {
                    // Cue navigation is not handled by this manager.
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.NextCue, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandPreviousCue : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                public override void When()
                {
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.PreviousCue, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommandSetSpeed : GivenSoftwarePlayerVisible
            {
                private bool isCommandExecuted;

                public override void When()
                {
                    // SetSpeed is sent with a null payload and should report false.
                    this.isCommandExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.SetSpeed, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.False(isCommandExecuted);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenRequestIsVisible : GivenSoftwarePlayerVisible
            {
                private bool result;

                public override void When()
                {
                    // With the window stub reporting visible, IsVisible on the manager is expected
                    // to return true.
                    result = softwarePlayerManager.IsVisible();
                }

                [Test]
                public void ThenShouldReturnTrue()
                {
                    Assert.IsTrue(result);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenSelectInMosaicLoadedRecorder : GivenSoftwarePlayerVisible
            {
                public override void When()
                {
                    // Runs with no arguments; the manager must supply the recorder and page itself
                    // when calling the feedback invoker.
                    softwarePlayerManager.SelectInMosaicLoadedRecorder();
                }

                [Test]
                public void ThenShouldSelectInMosaicLoadedRecorder()
                {
                    // Checks only that the call reached the feedback invoker once or more; the
                    // recorder and page values are not checked.
                    playerFeedBackInvoker.Received()
                        .SelectInMosaicLoadedRecorder(Arg.Any<RecorderInfo>(), Arg.Any<PageType>());
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenGotoTc : GivenSoftwarePlayerVisible
            {
                public override void When()
                {
                    // Passes a TimeCode; the player's GoToTC takes a string, so the manager is
                    // expected to convert it before the call.
                    softwarePlayerManager.GoToTc(new TimeCode(FrameRate.FR2997, 2015, 1, 1, 0, 0, 0, 0, false));
                }

                [Test]
                public void ThenShouldGoToTc()
                {
                    // The string form is not checked, but the second argument must be true.
                    mrMediaPlayer.Received().GoToTC(Arg.Any<string>(), true);
                }
            }
        }

        /// <summary>
        /// Shows the player first, then stubs the window to report itself hidden, so the manager
        /// holds a player whose window is not visible.
        /// </summary>
        [TestFixture]
        [RequiresSTA]
        public class GivenSoftwarePlayerNotVisible : GivenDefaultSoftwarePlayerManager
        {
            public override async void Given()
            {
                base.Given();

                await softwarePlayerManager.ShowAsync(true);

                // Stubbed after ShowAsync, so IsVisible returns true until this line runs and
                // false from then on.
                mrMediaPlayerWindow.IsVisible.Returns(false);
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenRequestIsVisible : GivenDefaultSoftwarePlayerManager.GivenSoftwarePlayerNotVisible
            {
                private bool result;

                public override void When()
                {
                    // With the window reporting hidden, IsVisible on the manager is expected to
                    // return false.
                    result = softwarePlayerManager.IsVisible();
                }

                [Test]
                public void ThenShouldReturnFalse()
                {
                    Assert.IsFalse(result);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenExecuteCommand : GivenSoftwarePlayerNotVisible
            {
                private bool isCommandNotExecuted;

                public override void When()
                {
                    // Any command should be refused while the window is hidden; E2E is used as the
                    // example.
                    this.isCommandNotExecuted = this.softwarePlayerManager.Execute(new ComwrapperMessage(ComOperateType.E2E, null));
                }

                [Test]
                public void ThenShouldNotHandleCommand()
                {
                    Assert.IsFalse(isCommandNotExecuted);
                }
            }

            [TestFixture]
            [RequiresSTA]
            public class WhenGoToTc : GivenSoftwarePlayerNotVisible
            {
                public override void When()
                {
                    // The default TimeCode is passed; a hidden player should ignore the request
                    // whatever its value.
                    softwarePlayerManager.GoToTc(default(TimeCode));
                }

                [Test]
                public void ThenShouldNotGoToTc()
                {
                    // Any GoToTC call with any arguments fails this check, so the request must be
                    // dropped before it reaches the player.
                    mrMediaPlayer.DidNotReceive().GoToTC(Arg.Any<string>(), Arg.Any<bool>());
                }
            }
        }
    }
}
