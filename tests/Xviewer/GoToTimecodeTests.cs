using System;
using System.IO;
using NUnit.Framework;
using TORBETOR.Player.Controller.SoftwarePlayer.WPF;
using TORBETOR.SoftwarePlayer.Api.Enums;
using TORBETOR.SoftwarePlayer.Provider;
using Xviewer.Converters;

namespace Tests.Xviewer
{
    /// <summary>
    /// The go-to box's text turned into the field the player goes to (TimecodeConverter, as the navigation
    /// view model's GoToTimeCode does), over the PlayerController and provider that App builds and the
    /// native player stand-in. TimecodeConverter and PlayerController are WPF (NeedsWpf).
    /// </summary>
    [TestFixture, Category("NeedsWpf")]
    public class GoToTimecodeTests
    {
        [Test]
        public void AGoToInLegacyLandsOnTheTypedTimecode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "goto-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string media = Path.Combine(dir, "match12A.mxf");
            File.WriteAllBytes(media, new byte[200 * 1024]);
            File.SetLastWriteTime(media, DateTime.Today.AddHours(10).AddMinutes(20).AddSeconds(30));
            string ini = Path.Combine(TestContext.CurrentContext.TestDirectory, "MMEPlayerDll.ini");
            File.WriteAllText(ini, "LogsPath=" + Path.Combine(dir, "logs") + "/\n");
            var helper = new SoftwarePlayerCommandsCallbackHelper();
            var provider = new PlayerProvider(helper, "GoToTimecodeTests");
            var pc = new PlayerController(provider, provider, provider.MediaDescription(), helper);
            try
            {
                pc.FillMediaDescription(media);
                pc.Open(media, false, 0);

                pc.GoToTC(TimecodeConverter.ConvertHMSFStringToLegacy(pc, null, "10:20:35:00", VideoTimecodeKind.Legacy));

                Assert.AreEqual(pc.FirstTC + 250, pc.CurrentTC);
            }
            finally
            {
                pc.Dispose();
                File.Delete(ini);
                Directory.Delete(dir, true);
            }
        }
    }
}
