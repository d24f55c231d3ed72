using System;
using System.IO;
using System.Linq;
using Lib.AppLog;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class LoggerTests
    {
        [Test]
        public void Entries_AreWrittenUnderTheInitFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "Tests.Lib.Logger." + Guid.NewGuid().ToString("N"));
            try
            {
                Logger.Init(dir, 10000);

                Logger.Error("MultiReview", "connect failed", new InvalidOperationException("no server"));
                Logger.PlainText("Version", "MultiReview 1.0");

                var log = File.ReadAllText(Directory.GetFiles(dir, DateTime.Now.ToString("yyyy-MM-dd") + "*.log").Single());
                StringAssert.Contains("[ERROR] [MultiReview] connect failed", log);
                StringAssert.Contains("no server", log);
                Assert.AreEqual("MultiReview 1.0" + Environment.NewLine, File.ReadAllText(Path.Combine(dir, "Version.log")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
