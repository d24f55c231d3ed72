using System.IO;
using Lib.Verification;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Helper;
using NUnit.Framework;

namespace Tests.Core
{
    [FileRefrence("Config\\Tests.Core.PlugIn.cfg")]
    public class PlugInSettings
    {
    }

    /// <summary>
    /// A configuration file named by a FileRefrence attribute is written, signed with
    /// Lib.Verification, read back, and refused once it is changed.
    /// </summary>
    [TestFixture]
    public class IOHelperTests
    {
        private readonly PlugInSettings _settings = new PlugInSettings();

        [Test]
        public void SignedFileIsRead_ChangedFileIsRefused()
        {
            string error;
            string message;
            _settings.WriteToFile("Port=1234");
            FileVerification.GenerateVerification(_settings.GetFilePath(), out error, false);

            Assert.IsFalse(_settings.VerificationChanged(out message), message);
            Assert.AreEqual("Port=1234", _settings.ReadFile());

            File.AppendAllText(_settings.GetFilePath(), "5");

            Assert.IsTrue(_settings.VerificationChanged(out message));
        }

        [TearDown]
        public void TearDown()
        {
            File.Delete(_settings.GetFilePath());
            File.Delete(_settings.GetFilePath() + ".sign");
        }
    }
}
