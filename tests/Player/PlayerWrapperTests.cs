extern alias CTorbetorUtil;
using CIPRemoteConstants = CTorbetorUtil::CIPRemoteConstants;
using TimeCode = CTorbetorUtil::TimeCode;
using System;
using System.IO;
using System.Threading;
using MMEPlayerWrapper;
using NUnit.Framework;

namespace Tests.Player
{
    /// <summary>
    /// MMEPlayer (MMEPlayerWrapper) through the native player stand-in: open, play, read the timecode back and receive it
    /// by callback. Needs a display (the control's window handle): run under xvfb-run. The player's
    /// MMEPlayerDll.ini gives it a log folder here (its default is C:\TorbetorLogs).
    /// </summary>
    [TestFixture]
    public class PlayerWrapperTests
    {
        private string _media;
        private string _ini;
        private string _logs;

        [SetUp]
        public void CreateMediaAndSettings()
        {
            _media = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid() + ".mxf");
            File.WriteAllBytes(_media, new byte[250 * 1024]);
            _logs = Path.Combine(Path.GetTempPath(), "playerlogs-" + Guid.NewGuid()) + "/";
            _ini = Path.Combine(TestContext.CurrentContext.TestDirectory, "MMEPlayerDll.ini");
            File.WriteAllText(_ini, "LogsPath=" + _logs + "\n");
        }

        [TearDown]
        public void DeleteMediaAndSettings()
        {
            File.Delete(_media);
            File.Delete(_ini);
            if (Directory.Exists(_logs))
                Directory.Delete(_logs, true);
        }

        [Test]
        public void OpenPlayAndPauseReportTheTimecodeBack()
        {
            using (MMEPlayer player = new MMEPlayer("PlayerWrapperTests"))
            {
                ulong lastTod = 0;
                int callbacks = 0;
                player.SetFireTimeCodeChangedCallBack((FireTimeCodeChangedCallBack)((tod, usr, legacy) => { lastTod = tod; Interlocked.Increment(ref callbacks); }));

                Assert.AreEqual((uint)Errors.ERR_OK, player.Open(_media));
                ulong first = player.GetTimeCode((uint)TimecodePosition.TC_FIRST, (uint)TimecodeKind.TC_TOD);
                Assert.AreEqual(first, player.GetTimeCode((uint)TimecodePosition.TC_CURRENT, (uint)TimecodeKind.TC_TOD));

                player.Play();
                Assert.AreEqual((uint)PlayerState.STATE_PLAY, player.GetState());
                Thread.Sleep(400);
                player.Pause();
                Thread.Sleep(100);

                ulong current = player.GetTimeCode((uint)TimecodePosition.TC_CURRENT, (uint)TimecodeKind.TC_TOD);
                Assert.Greater(current, first);
                Assert.AreEqual(current, lastTod);
                Assert.Greater(callbacks, 2);
                // the TOD timecode is the global TimeCode's packing: whole frames of a PAL media
                TimeCode tc = TimeCode.CreateTimeCodeFromUInt64(current);
                Assert.AreEqual(CIPRemoteConstants.LSM_Video.Std_Pal, tc.VideoFormat);
            }
        }
    }
}
