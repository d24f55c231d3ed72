using System.IO;
using Lib.Verification;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class FileVerificationTests
    {
        private string _file;

        [SetUp]
        public void SetUp()
        {
            _file = Path.GetTempFileName();
            File.WriteAllText(_file, "<SessionRoot />");
        }

        [Test]
        public void SignedFile_Verifies_ChangedFile_DoesNot()
        {
            string error;
            string message = string.Empty;
            FileVerification.GenerateVerification(_file, out error, false);

            Assert.AreEqual(string.Empty, error);
            Assert.IsFalse(FileVerification.VerificationChanged(_file, ref message), message);

            File.AppendAllText(_file, " ");

            Assert.IsTrue(FileVerification.VerificationChanged(_file, ref message));
            StringAssert.Contains("changed", message);
        }

        [Test]
        public void UnsignedFile_CountsAsChanged()
        {
            string message = string.Empty;

            Assert.IsTrue(FileVerification.VerificationChanged(_file, ref message));
        }

        [TearDown]
        public void TearDown()
        {
            File.Delete(_file);
            File.Delete(_file + ".sign");
        }
    }
}
