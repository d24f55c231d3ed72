using System.Collections.Generic;
using System.IO;
using Lib.Base.Extensions;
using MCRTimeline.Services;
using MultiCameraReview.Common;
using MultiCameraReview.Core.Helper;
using NUnit.Framework;

namespace Tests.Common
{
    /// <summary>
    /// The settings (Config\MCR.ConfigFile.cfg) and the storyboards (Config\MCR.StoryBoradSession.rcfg)
    /// that a running program writes, read back as the next start reads them.
    /// </summary>
    [TestFixture]
    public class SessionPersistenceTests
    {
        private readonly CommonTestFiles _files = new CommonTestFiles();

        [SetUp]
        public void SetUp()
        {
            SessionFixture.Start(_files, ApplicationState.Running);
        }

        [TearDown]
        public void TearDown()
        {
            _files.Restore();
            ApplicationSession.RealTimeApplicationState = ApplicationState.Starting;
        }

        [Test]
        public void SettingsWrittenByTheSessionAreReadAtTheNextStart()
        {
            SessionManager.Instance.UpdateDefaultResolution("HiRes");
            SessionManager.Instance.UpdateAddKwdOnClip(true);
            SessionManager.Instance.UpdateDisplayServerName(false);
            SessionManager.Instance.SetClipDestination(new ConfigFileRootServerConnSettingClipDestination { Page = 3, Bank = 2 });

            SessionManager.Instance = new SessionManager();
            SessionManager.Instance.LoadConfigFile();

            Assert.AreEqual("HiRes", SessionManager.Instance.GetDefaultResolution());
            Assert.IsTrue(SessionManager.Instance.GetAddKwdOnClip());
            Assert.IsFalse(SessionManager.Instance.GetDisplayServerName());
            Assert.AreEqual(3, SessionManager.Instance.GetClipDestination().Page);
            Assert.AreEqual(2, SessionManager.Instance.GetClipDestination().Bank);
            Assert.IsTrue(File.Exists(CommonTestFiles.PathOf("Config\\MCR.ConfigFile.bak")), "the settings of the last start are backed up");
        }

        [Test]
        public void AnUnreadableSettingsFileGivesANewDefaultSession()
        {
            SessionManager.Instance.UpdateDefaultResolution("HiRes");
            File.WriteAllText(CommonTestFiles.PathOf("Config\\MCR.ConfigFile.cfg"), "<SessionRoot><Setting>");

            SessionManager.Instance = new SessionManager();
            SessionManager.Instance.LoadConfigFile();

            Assert.AreEqual("LoRes", SessionManager.Instance.GetDefaultResolution());
            StringAssert.Contains("LoRes", File.ReadAllText(CommonTestFiles.PathOf("Config\\MCR.ConfigFile.cfg")));
        }

        [Test]
        public void StoryboardsAreWrittenWithTheSession()
        {
            StoryBoardSession.Instance.StoryBoard.StoryBoardInfo.Add(new StoryBoardNodeStoryBoardInfo
            {
                Name = "PL03", Umid = "0000002A", Pos = 3, ServerId = 1001, Index = 1, TC = "10:00:00:00",
                Mode = SessionManager.Instance.GetCurrentMode(), CreatedSuccess = true,
                ClipInfo = new List<StoryBoardNodeStoryBoardInfoClipInfo>
                {
                    new StoryBoardNodeStoryBoardInfoClipInfo { Name = "CAM A", TcIn = "10:00:01:00", Umid = "0000001B", Pos = 12, ChId = (byte)'A', SourceServerid = 1001 }
                }
            });

            SessionManager.Instance.UpdateAddKwdOnMark(true);

            var read = IOHelper.ReadFile(StoryBoardSession.Instance).ToObjectFromXml<StoryBoardNode>();
            Assert.AreEqual(1, read.StoryBoardInfo.Count);
            Assert.AreEqual("PL03", read.StoryBoardInfo[0].Name);
            Assert.AreEqual(3, read.StoryBoardInfo[0].Pos);
            Assert.AreEqual("0000001B", read.StoryBoardInfo[0].ClipInfo[0].Umid);
            Assert.AreEqual(12u, read.StoryBoardInfo[0].ClipInfo[0].Pos);
        }
    }
}
