using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using TestPlayerDll;

namespace Tests.TestPlayerDll
{
    /// <summary>
    /// TestPlayerDll's window driven through its scriptable methods, as a test script does, over the native
    /// player stand-in. Needs a display: run under xvfb-run. The player's MMEPlayerDll.ini gives the log folder.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class ScriptablePlayerWindowTests
    {
        private string _work;
        private string _ini;
        private string _media;

        [SetUp]
        public void CreateMediaAndSettings()
        {
            _work = Path.Combine(Path.GetTempPath(), "testplayer-" + Guid.NewGuid());
            Directory.CreateDirectory(_work);
            _media = Path.Combine(_work, "clip.mxf");
            File.WriteAllBytes(_media, new byte[500 * 1024]);
            _ini = Path.Combine(TestContext.CurrentContext.TestDirectory, "MMEPlayerDll.ini");
            File.WriteAllText(_ini, "LogsPath=" + _work + "/\nXtEssences=Intra\n");
        }

        [TearDown]
        public void DeleteMediaAndSettings()
        {
            File.Delete(_ini);
            Directory.Delete(_work, true);
        }

        private static void Pump(int milliseconds)
        {
            for (int i = 0; i < milliseconds / 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Test]
        public void ScriptedOpenPlayAndGotoMoveThePlayer()
        {
            using (ScriptablePlayerWindow window = new ScriptablePlayerWindow())
            {
                _ScriptablePlayerWindow script = window;
                script.Show();
                Assert.AreEqual(0, script.OpenFile(_media));
                string start = script.GetTimeCode(0);

                Assert.AreEqual(0, script.Play());
                Pump(400);
                Assert.AreEqual(0, script.Pause());
                Assert.AreNotEqual(start, script.GetTimeCode(0));

                Assert.AreEqual(0, script.GotoTimeCode(start));
                Assert.AreEqual(start, script.GetTimeCode(0));
                script.NextFrame(5);
                Assert.AreNotEqual(start, script.GetTimeCode(0));
            }
        }

        [Test]
        public void TestReportHoldsTheScriptedCommands()
        {
            using (ScriptablePlayerWindow window = new ScriptablePlayerWindow())
            {
                _ScriptablePlayerWindow script = window;
                script.Show();
                script.NewTestReport("smoke");
                script.OpenFile(_media);
                script.Play();
                Pump(200);
                script.Pause();
                script.GotoStart();
                script.SaveTestReport(Path.Combine(_work, "report.xml"));
            }

            // the host name is added to the report's file name
            string saved = Directory.GetFiles(_work, "report.*.XML").Single();
            TestReport report = TestReport.FromXmlFile(saved);
            Assert.AreEqual("smoke", report.Name);
            Assert.AreEqual(Path.Combine(_work, "report." + report.Host + ".XML"), saved);
            string[] commands = report.Log.OfType<LogFunc>().Select(e => e.Text.Split(' ')[0]).ToArray();
            Assert.AreEqual(new[] { "com.OpenFile", "com.Play", "com.Pause", "com.GotoStart" }, commands);
        }

        [Test]
        public void AReportHoldingAnErrorIsSavedWhole()
        {
            TestReport report = new TestReport("errors");
            report.LogFunc("com.OpenFile");
            report.LogException("no media");
            report.SaveToFile(Path.Combine(_work, "report.xml"));

            TestReport loaded = TestReport.FromXmlFile(Path.Combine(_work, "report." + report.Host + ".XML"));
            Assert.AreEqual(new[] { typeof(LogFunc), typeof(LogException) }, loaded.Log.Select(e => e.GetType()).ToArray());
            Assert.AreEqual("no media", loaded.Log[1].Text);
        }
    }
}
