using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.Helper.Log;
using NUnit.Framework;

namespace Tests.Core
{
    /// <summary>
    /// The client's logging: LogWriter with the DefaultMultireviewLogger writes into the folder that
    /// the setting MultiReviewLogsDir gives.
    /// </summary>
    [TestFixture]
    public class LogWriterTests
    {
        private string _logsDir;

        [OneTimeSetUp]
        public void SetUp()
        {
            _logsDir = Path.Combine(Path.GetTempPath(), "Tests.Core.Logs." + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MultiReviewLogsDir", _logsDir);
            LogWriter.Initialize(new DefaultMultireviewLogger());
        }

        private string LogText()
        {
            return string.Join("", Directory.GetFiles(_logsDir, "*.log").Select(File.ReadAllText));
        }

        [Test]
        public void EntriesGoToTheFolderOfTheSetting_WithTheirLevel()
        {
            LogWriter.Write(TraceEventType.Warning, "camera {0} lost", 3);
            LogWriter.Write(TraceEventType.Verbose, "verbose entry");

            StringAssert.Contains("[WARN ] [MultiReview] camera 3 lost", LogText());
            StringAssert.Contains("[INFO ] [MultiReview] verbose entry", LogText());
            Assert.IsTrue(Directory.Exists(DefaultMultireviewLogger.ErrorKeyFramePath));
        }

        [Test]
        public void HandledException_IsLoggedWithTheTextOfItsSource()
        {
            ExceptionHandler.ThrowException(new InvalidOperationException("disk full"), ExceptionType.Dispatcher);

            StringAssert.Contains("[ERROR] [MultiView.Critical] Dispatcher->System.InvalidOperationException: disk full", LogText());
            StringAssert.Contains("Caused from Dispatcher", LogText());
        }

        [OneTimeTearDown]
        public void TearDown()
        {
            LogWriter.IsInitialized = false;
            Environment.SetEnvironmentVariable("MultiReviewLogsDir", null);
            Directory.Delete(_logsDir, true);
        }
    }
}
