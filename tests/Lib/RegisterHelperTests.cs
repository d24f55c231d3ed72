using Lib.Common.Helper;
using Microsoft.Win32;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class RegisterHelperTests
    {
        private const string Folder = "Tests.Lib.RegisterHelper";

        [Test]
        public void WrittenValue_IsFoundAndReadBack()
        {
            // HKCU\SOFTWARE always exists on Windows; Mono's emulated registry starts empty.
            Registry.CurrentUser.CreateSubKey("SOFTWARE").Close();

            RegisterHelper.WtRegedit(Folder, "InstallPath", @"C:\MultiReview");

            Assert.IsTrue(RegisterHelper.IsRegeditExit(Folder, "InstallPath"));
            Assert.AreEqual(@"C:\MultiReview", RegisterHelper.GetRegistData(Folder, "InstallPath"));
            Assert.IsFalse(RegisterHelper.IsRegeditExit(Folder, "Missing"));
            Assert.AreEqual(string.Empty, RegisterHelper.GetRegistData(Folder + ".None", "InstallPath"));
        }

        [TearDown]
        public void TearDown()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\" + Folder, false);
        }
    }
}
