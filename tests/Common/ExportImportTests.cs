using System.IO;
using MCRTimeline.Services;
using MultiCameraReview.Common;
using MultiCameraReview.Common.ImportExport;
using NUnit.Framework;

namespace Tests.Common
{
    /// <summary>
    /// Export of the configuration to a file and import of it, checked against ExportValidator.xsd
    /// (read from the program's folder, which is the working directory when the program runs).
    /// </summary>
    [TestFixture]
    public class ExportImportTests
    {
        private readonly CommonTestFiles _files = new CommonTestFiles();
        private string _exportFile;
        private string _workingDirectory;

        [SetUp]
        public void SetUp()
        {
            _workingDirectory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(TestContext.CurrentContext.TestDirectory);
            _exportFile = Path.Combine(Path.GetTempPath(), "MCR.Export." + TestContext.CurrentContext.Test.ID + ".xml");
            SessionFixture.Start(_files, ApplicationState.Starting);
            PlayerConfigurationManager.Instance.BuildConfigurateBasket();
            PlayerConfigurationManager.Instance.BuildDefaultPlayerConfig(false);
        }

        [TearDown]
        public void TearDown()
        {
            File.Delete(_exportFile);
            _files.Restore();
            Directory.SetCurrentDirectory(_workingDirectory);
        }

        [Test]
        public void AnExportedConfigurationIsImportedBack()
        {
            SessionManager.Instance.SetDefaultResolution("HiRes");
            SessionManager.Instance.SetDisplayServerName(false);
            ExportService.Export(_exportFile);
            SessionManager.Instance.LoadNewSession(false);
            Assert.AreEqual("LoRes", SessionManager.Instance.GetDefaultResolution());

            Assert.IsTrue(ExportService.Import(_exportFile));

            Assert.AreEqual("HiRes", SessionManager.Instance.GetDefaultResolution());
            Assert.IsFalse(SessionManager.Instance.GetDisplayServerName());
            Assert.IsNotNull(SessionManager.Instance.PlayerConfigurationImported);
        }

        [Test]
        public void AFileThatBreaksTheSchemaIsRefusedAndChangesNothing()
        {
            SessionManager.Instance.SetDefaultResolution("HiRes");
            ExportService.Export(_exportFile);
            File.WriteAllText(_exportFile, File.ReadAllText(_exportFile).Replace("<OnlineMode>false</OnlineMode>", "<OnlineMode>perhaps</OnlineMode>"));
            SessionManager.Instance.SetDefaultResolution("LoRes");

            Assert.IsFalse(ExportService.Import(_exportFile));

            Assert.AreEqual("LoRes", SessionManager.Instance.GetDefaultResolution());
        }
    }
}
