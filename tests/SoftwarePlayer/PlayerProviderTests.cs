using System;
using System.IO;
using System.Threading;
using NUnit.Framework;
using TORBETOR.Player.Controller.SoftwarePlayer.WPF;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;
using TORBETOR.SoftwarePlayer.Provider;

namespace Tests.SoftwarePlayer
{
    /// <summary>
    /// PlayerProvider (TORBETOR.SoftwarePlayer.Provider) as Xviewer builds it, with the callback helper of TORBETOR.Player.Controller.SoftwarePlayer.WPF, over MMEPlayerWrapper's MMEPlayer and the
    /// native player stand-in. Needs a display (the player control's handle): run under xvfb-run.
    /// </summary>
    [TestFixture]
    public class PlayerProviderTests
    {
        private string _dir;
        private string _media;
        private string _ini;

        [SetUp]
        public void CreateMedia()
        {
            _dir = Path.Combine(Path.GetTempPath(), "provider-" + Guid.NewGuid());
            Directory.CreateDirectory(_dir);
            _media = Path.Combine(_dir, "match12A.mxf");
            File.WriteAllBytes(_media, new byte[100 * 1024]);
            _ini = Path.Combine(TestContext.CurrentContext.TestDirectory, "MMEPlayerDll.ini");
            File.WriteAllText(_ini, "LogsPath=" + Path.Combine(_dir, "logs") + "/\n");
        }

        [TearDown]
        public void DeleteMedia()
        {
            File.Delete(_ini);
            Directory.Delete(_dir, true);
        }

        [Test]
        public void OpeningAMediaFillsItsDescriptionAndTellsTheHost()
        {
            using (var helper = new SoftwarePlayerCommandsCallbackHelper())
            using (var provider = new PlayerProvider(helper, "PlayerProviderTests"))
            {
                MediaDescription announced = null;
                helper.MediaChanged += (sender, e) => announced = e.MediaDescription;

                provider.FillMediaDescription(_media);
                Assert.AreEqual(ReturnValue.Ok, provider.Open(_media, false, 0));

                MediaDescription desc = provider.MediaDescription();
                Assert.AreSame(desc, announced);
                Assert.AreEqual("match12A.mxf", desc.Filename);
                Assert.AreEqual(_media, desc.FullPath);
                Assert.AreEqual("match12A", desc.Clipname);
                Assert.IsTrue(provider.IsOpen());
                Assert.Greater(provider.GetLastTC(), provider.GetFirstTC());
            }
        }

        [Test]
        public void PlayRaisesTimecodesThatFollowThePosition()
        {
            using (var helper = new SoftwarePlayerCommandsCallbackHelper())
            using (var provider = new PlayerProvider(helper, "PlayerProviderTests"))
            {
                int changes = 0;
                ulong lastTc = 0;
                helper.TimecodeChanged += (sender, e) => { changes++; lastTc = e.TC; };
                provider.FillMediaDescription(_media);
                provider.Open(_media, false, 0);
                changes = 0;

                provider.Play();
                Thread.Sleep(1000);
                provider.Pause();
                Thread.Sleep(100);

                Assert.Greater(changes, 10);
                Assert.AreEqual(provider.GetCurrentTC(), lastTc);
            }
        }

        [Test]
        public void AGeneratedCompanionHoldsTheMediaTimecodes()
        {
            using (var helper = new SoftwarePlayerCommandsCallbackHelper())
            using (var provider = new PlayerProvider(helper, "PlayerProviderTests"))
            {
                provider.FillMediaDescription(_media);
                provider.Open(_media, false, 0);

                MediaDescription desc = provider.MediaDescription();
                Assert.AreEqual(provider.GetFirstTC(), desc.TcIn);
                Assert.AreEqual(provider.GetFirstTC(), desc.ShortIn);
                Assert.AreEqual(provider.GetLastTC(), desc.ShortOut);
                Assert.AreEqual(provider.GetDuration(), desc.Duration);
                Assert.AreEqual(desc.TcIn + desc.Duration, desc.TcOut);
                Assert.AreEqual(VideoSystemEnum.SYS_PAL, desc.VideoSystem);
            }
        }

        [Test]
        public void AnXtClipIsDescribedFromTheCompanionTheProviderReads()
        {
            using (var helper = new SoftwarePlayerCommandsCallbackHelper())
            using (var provider = new PlayerProvider(helper, "PlayerProviderTests"))
            {
                provider.FillMediaDescription("ftp://clip@127.0.0.1/012B.CLP");

                MediaDescription desc = provider.MediaDescription();
                Assert.AreEqual(FileFormatEnum.XT_MEDIA, desc.FileFormat);
                Assert.AreEqual(desc.XTGFullPath, desc.Path);
                StringAssert.EndsWith("ClipNum=012;CamId=B;", desc.Path);
            }
        }
    }
}
