/*
 * Tests for how the ClipGrid view model picks its initial page, bank and server, and how it
 * refreshes clips, using NSubstitute substitutes for ISessionManager and IServerManager. Given
 * creates the two substitutes and When constructs the ClipGrid. This lets a nested class configure
 * substitute return values in its own Given before the constructor reads them. Each nested Given
 * and When calls its base first to keep that order. Tests then check the resulting properties, or
 * use Received and DidNotReceive to check which manager methods were called.
 */
namespace MultiCameraReview.Test.ClipGrid
{
    using NSubstitute;
    using NUnit.Framework;
    using MultiCameraReview.Common;
    using MultiCameraReview.Controls.Components.ViewModel.ClipGrid;

    internal class GivenClipGridViewModel : GivenWhenThen
    {
        /// <summary>
        /// Recreated by When for every test, so each scenario observes a freshly constructed grid.
        /// </summary>
        private ClipGrid clipGrid;

        private ISessionManager _sessionManager;

        private IServerManager _serverManager;

        public override void Given()
        {
            base.Given();
            // Substitute members that are not configured return default values, so an unconfigured
            // default page, bank or server id arrives as 0.
            _sessionManager = Substitute.For<ISessionManager>();
            _serverManager = Substitute.For<IServerManager>();
        }

        public override void When()
        {
            base.When();
            // Built in When rather than Given because the constructor reads the session and server
            // defaults. Creating it earlier would read the substitutes before nested Given methods
            // set their return values.
            clipGrid = new ClipGrid(_sessionManager, _serverManager);
        }

        private class GivenBank1 : GivenClipGridViewModel
        {
            public override void When()
            {
                base.When();
                // Set after construction, so it replaces whatever bank the constructor chose.
                clipGrid.Bank = 1;
            }

            private class GivenSubstituteServer : GivenBank1
            {
                private Server _server;

                public override void Given()
                {
                    base.Given();
                    _server = Substitute.For<Server>();
                    // Arg.Any<uint>() makes every server id return the same server substitute, so
                    // RefreshClips reaches it whatever id the grid holds.
                    _serverManager.GetServerM(Arg.Any<uint>()).Returns(_server);
                }

                private class WhenForceRefreshClip : GivenSubstituteServer
                {
                    public override void When()
                    {
                        base.When();
                        // Passing true asks for a forced refresh. Right after the call the grid is
                        // expected to still be loading, because nothing here invokes the callback
                        // assigned to OnClipDbReady.
                        clipGrid.RefreshClips(true);
                    }

                    [Test]
                    public void ThenShouldBeLoading()
                    {
                        Assert.IsTrue( clipGrid.IsLoading);
                    }

                    [Test]
                    public void ThenShouldCallRefreshClipDatabase()
                    {
                        // Received with no count passes if the call happened at least once.
                        _server.Received().RefreshClipDatabase();
                    }

                    [Test]
                    public void ThenShouldUpdateOnClipDbreadyCallBack()
                    {
                        Assert.IsTrue( _server.OnClipDbReady != null );
                    }

                    [Test]
                    public void ThenBankShouldBe1()
                    {
                        Assert.AreEqual(1, clipGrid.Bank);
                    }
                }
            }
        }

        private class GivenSessionManagerDefaultClipGridPageIs10 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                // Configured in Given, before When constructs the grid, so the constructor sees 10
                // when it reads the default page.
                _sessionManager.GetDefaultClipGridPage().Returns((byte)10);
            }

            private class WhenInitializelipGridViewModel : GivenSessionManagerDefaultClipGridPageIs10
            {
                /// <summary>
                /// Not initialised, so it is 0. With a stored default page of 10, the grid is
                /// expected to start on page 0, while a stored 5 is kept as 5.
                /// </summary>
                byte expectedResult;

                [Test]
                public void ThenShouldInitializeDefaultPageTo0()
                {
                    Assert.AreEqual(expectedResult, clipGrid.Page);
                }

                [Test]
                public void ThenShouldCallGetDefaultClipGridPage()
                {
                    _sessionManager.Received().GetDefaultClipGridPage();
                }
            }
        }

        private class GivenSessionManagerDefaultClipGridPageIs5 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                _sessionManager.GetDefaultClipGridPage().Returns((byte)5);
            }

            private class WhenInitializelipGridViewModel : GivenSessionManagerDefaultClipGridPageIs5
            {
                byte expectedResult = 5;

                [Test]
                public void ThenShouldInitializeDefaultPageTo5()
                {
                    Assert.AreEqual(expectedResult, clipGrid.Page);
                }

                [Test]
                public void ThenShouldCallGetDefaultClipGridPage()
                {
                    _sessionManager.Received().GetDefaultClipGridPage();
                }
            }
        }

        private class GivenSessionManagerDefaultClipGridBankIs0 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                _sessionManager.GetDefaultClipGridBank().Returns((byte)0);
            }

            private class WhenInitializelipGridViewModel : GivenSessionManagerDefaultClipGridBankIs0
            {
                /// <summary>
                /// A stored default bank of 0 is expected to become bank 1, whereas a stored 5 is
                /// kept.
                /// </summary>
                byte expectedResult = 1;

                [Test]
                public void ThenShouldInitializeDefaultBankTo1()
                {
                    Assert.AreEqual(expectedResult, clipGrid.Bank);
                }

                [Test]
                public void ThenShouldCallGetDefaultClipGridBank()
                {
                    _sessionManager.Received().GetDefaultClipGridBank();
                }
            }
        }

        private class GivenSessionManagerDefaultClipGridBankIs10 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                _sessionManager.GetDefaultClipGridBank().Returns((byte)0);
            }

            private class WhenInitializelipGridViewModel : GivenSessionManagerDefaultClipGridBankIs10
            {
                byte expectedResult = 1;

                [Test]
                public void ThenShouldInitializeDefaultBankTo1()
                {
                    Assert.AreEqual(expectedResult, clipGrid.Bank);
                }

                [Test]
                public void ThenShouldCallGetDefaultClipGridBank()
                {
                    _sessionManager.Received().GetDefaultClipGridBank();
                }
            }
        }

        private class GivenSessionManagerDefaultClipGridBankIs5 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                _sessionManager.GetDefaultClipGridBank().Returns((byte)5);
            }

            private class WhenInitializelipGridViewModel : GivenSessionManagerDefaultClipGridBankIs5
            {
                byte expectedResult = 5;

                [Test]
                public void ThenShouldInitializeDefaultBankTo5()
                {
                    Assert.AreEqual(expectedResult, clipGrid.Bank);
                }

                [Test]
                public void ThenShouldCallGetDefaultClipGridBank()
                {
                    _sessionManager.Received().GetDefaultClipGridBank();
                }
            }
        }

        private class GivenSessionManagerClipGridServerIdReturn0 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                // A stored server id of 0 is expected to make the grid fall back to the attached
                // server id from the server manager.
                _sessionManager.GetDefaultClipGridServerId().Returns((uint)0);
            }

            private class GivenServerManagerGetAttachedServerIdReturn1 : GivenSessionManagerClipGridServerIdReturn0
            {
                public override void Given()
                {
                    base.Given();
                    _serverManager.GetAttachedServerIDM().Returns((uint)1);
                }

                private class WhenInitializelipGridViewModel : GivenServerManagerGetAttachedServerIdReturn1
                {
                    /// <summary>
                    /// A byte compared with ServerId. NUnit's AreEqual compares numeric values
                    /// across numeric types, so 1 matches the id whatever its integer type.
                    /// </summary>
                    byte expectedResult = 1;

                    [Test]
                    public void ThenShouldInitializeDefaultBankTo5()
                    {
                        Assert.AreEqual(expectedResult, clipGrid.ServerId);
                    }

                    [Test]
                    public void ThenShouldCallGetDefaultClipGridServerId()
                    {
                        _sessionManager.Received().GetDefaultClipGridServerId();
                    }

                    [Test]
                    public void ThenShouldCallGetAttachedServerIDM()
                    {
                        _serverManager.Received().GetAttachedServerIDM();
                    }
                }
            }
        }

        private class GivenSessionManagerClipGridServerIdReturn1 : GivenClipGridViewModel
        {
            public override void Given()
            {
                base.Given();
                // A non-zero stored id is used directly, and the grid is expected not to query the
                // attached server at all.
                _sessionManager.GetDefaultClipGridServerId().Returns((uint)1);
            }

            private class WhenInitializelipGridViewModel : GivenSessionManagerClipGridServerIdReturn1
            {
                byte expectedResult = 1;

                [Test]
                public void ThenShouldInitializeDefaultBankTo5()
                {
                    Assert.AreEqual(expectedResult, clipGrid.ServerId);
                }

                [Test]
                public void ThenShouldCallGetDefaultClipGridServerId()
                {
                    _sessionManager.Received().GetDefaultClipGridServerId();
                }

                [Test]
                public void ThenShouldNotCallGetAttachedServerIDM()
                {
                    _serverManager.DidNotReceive().GetAttachedServerIDM();
                }
            }
        }
    }
}
