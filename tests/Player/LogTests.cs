extern alias CTorbetorUtil;
using System;
using System.IO;
using MMEPlayerWrapper;
using NUnit.Framework;

namespace Tests.Player
{
    /// <summary>
    /// The one logger (PlayerCommonLibs' Log.CLog, reached as Xviewer.Log.CLog.Log) writes into the folder that the player's
    /// LogsPath setting gives (MMEPlayerDll.ini beside the player, as SetPlayerLogsPath writes it), as
    /// TestPlayerDll does. Needs a display: run under xvfb-run. Backslash paths need MONO_IOMAP=all.
    /// </summary>
    [TestFixture]
    public class LogTests
    {
        [Test]
        public void MessagesGoToTheFolderOfTheLogsPathSetting()
        {
            string logsPath = Path.Combine(Path.GetTempPath(), "logs-" + Guid.NewGuid());
            string ini = Path.Combine(TestContext.CurrentContext.TestDirectory, "MMEPlayerDll.ini");
            File.WriteAllText(ini, "[Player]\nLogsPath=" + logsPath + "/\n");
            try
            {
                string configured = "";
                using (MMEPlayer player = new MMEPlayer("LogTests"))
                {
                    Assert.IsTrue(player.GetConfig("LogsPath", ref configured));
                }
                CTorbetorUtil::Xviewer.Log.CLog.Log.Initialize(configured);
                CTorbetorUtil::Xviewer.Log.CLog.Log.AddLog("opened {0}", "clip 12A");
                CTorbetorUtil::Xviewer.Log.CLog.Log.AddLog(Log.CLog.APPLICATIONS.TESTPLAYERDLL, "creating window");
                CTorbetorUtil::Xviewer.Log.CLog.Log.AddException(new InvalidOperationException("no media"));
                CTorbetorUtil::Xviewer.Log.CLog.Log.DoWriteLog();

                StringAssert.EndsWith(" - opened clip 12A" + Environment.NewLine, File.ReadAllText(Path.Combine(logsPath, "Log", "XVIEWER.log")));
                StringAssert.Contains("creating window", File.ReadAllText(Path.Combine(logsPath, "Log", "TESTPLAYERDLL.log")));
                StringAssert.Contains("no media", File.ReadAllText(Path.Combine(logsPath, "Exception", "XVIEWER.log")));
            }
            finally
            {
                // The logger is shared by the whole run: leave it on a folder that stays.
                CTorbetorUtil::Xviewer.Log.CLog.Log.Initialize(TestContext.CurrentContext.TestDirectory);
                File.Delete(ini);
                if (Directory.Exists(logsPath))
                    Directory.Delete(logsPath, true);
            }
        }
    }
}
