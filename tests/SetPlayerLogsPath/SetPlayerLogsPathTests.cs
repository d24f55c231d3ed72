using System.IO;
using System.Reflection;
using System.Xml;
using NUnit.Framework;

namespace Tests.SetPlayerLogsPath
{
    [TestFixture]
    public class SetPlayerLogsPathTests
    {
        private string _dir;

        [SetUp]
        public void SetUp()
        {
            _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_dir);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(_dir, true);
        }

        private static int RunMain(params string[] args)
        {
            var main = Assembly.Load("SetPlayerLogsPath").GetType("SetPlayerLogsPath.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            return (int)main.Invoke(null, new object[] { args });
        }

        private void WriteLogConfig(string name)
        {
            File.WriteAllText(Path.Combine(_dir, name),
                "<log4j:configuration xmlns:log4j=\"x\"><appender name=\"a\">" +
                "<param name=\"File\" value=\"/old/logs/tool.log\"/>" +
                "<param name=\"FileNamePattern\" value=\"/old/logs/tool.%i.log\"/>" +
                "<param name=\"Other\" value=\"/old/keep.log\"/></appender></log4j:configuration>");
        }

        [Test]
        public void RewritesIniAndBothLogConfigs()
        {
            File.WriteAllText(Path.Combine(_dir, "MMEPlayerDll.ini"), "[General]\nLogsPath=\"/old\\\"\nOther=1\n");
            WriteLogConfig("TORBETORMediaTool_LogConfig.xml");
            WriteLogConfig("Player2.xml");

            Assert.AreEqual(0, RunMain("/new/logs", "Player2", _dir));

            var ini = File.ReadAllLines(Path.Combine(_dir, "MMEPlayerDll.ini"));
            CollectionAssert.AreEqual(new[] { "[General]", "LogsPath=\"/new/logs\\\"", "Other=1" }, ini);
            AssertValues("TORBETORMediaTool_LogConfig.xml", "/new/logs/TORBETORMediaTool");
            AssertValues("Player2.xml", "/new/logs/Player2");
        }

        private void AssertValues(string name, string folder)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(_dir, name));
            Assert.AreEqual(folder + "/tool.log", doc.SelectSingleNode("//param[@name='File']/@value").Value);
            Assert.AreEqual(folder + "/tool.%i.log", doc.SelectSingleNode("//param[@name='FileNamePattern']/@value").Value);
            Assert.AreEqual("/old/keep.log", doc.SelectSingleNode("//param[@name='Other']/@value").Value);
        }

        [Test]
        public void WithoutIniReturnsMinusOneAndWritesNothing()
        {
            WriteLogConfig("TORBETORMediaTool_LogConfig.xml");
            var before = File.ReadAllText(Path.Combine(_dir, "TORBETORMediaTool_LogConfig.xml"));

            Assert.AreEqual(-1, RunMain("/new/logs", "Player1", _dir));

            Assert.AreEqual(before, File.ReadAllText(Path.Combine(_dir, "TORBETORMediaTool_LogConfig.xml")));
            Assert.IsFalse(File.Exists(Path.Combine(_dir, "MMEPlayerDll.ini")));
        }
    }
}
