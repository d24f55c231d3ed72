using System.ComponentModel;
using GalaSoft.MvvmLight.Messaging;
using NUnit.Framework;
using Xviewer.ViewModels;

namespace Tests.Xviewer
{
    /// <summary>
    /// The metadata edit checks of MetadataViewModel (IDataErrorInfo, as the edit view asks them): LSM ID,
    /// UmID, VarID and the session time.
    /// </summary>
    [TestFixture]
    public class MetadataValidationTests
    {
        private MetadataViewModel _vm;
        private IDataErrorInfo _errors;

        [SetUp]
        public void CreateViewModel()
        {
            _vm = new MetadataViewModel(null, null, new Messenger());
            _errors = _vm;
        }

        [Test]
        public void LsmIdIsNumberAndCameraLetterPaddedToThreeDigits()
        {
            _vm.TmpLSMID = "16B";
            Assert.AreEqual("", _errors["TmpLSMID"]);
            Assert.AreEqual("016B", _vm.TmpLSMID);

            _vm.TmpLSMID = "9C";
            Assert.AreEqual("Camera number should be >= 10", _errors["TmpLSMID"]);
            _vm.TmpLSMID = "160M";
            StringAssert.StartsWith("LSM Id is", _errors["TmpLSMID"]);
        }

        [Test]
        public void UmIdIsEightAllowedCharacters()
        {
            _vm.TmpUmID = "A1b2-+!#";
            Assert.AreEqual("", _errors["TmpUmID"]);
            _vm.TmpUmID = "093W 012";
            StringAssert.StartsWith("UmID is exactly 8", _errors["TmpUmID"]);
            _vm.TmpUmID = "A1b2C3d";
            StringAssert.StartsWith("UmID is exactly 8", _errors["TmpUmID"]);
        }

        [Test]
        public void VarIdHasNoOuterSpacesAndAtMostSixteenCharacters()
        {
            _vm.TmpVarID = "goal 12";
            Assert.AreEqual("", _errors["TmpVarID"]);
            _vm.TmpVarID = " goal";
            Assert.AreEqual("VarID can not begin or end with spaces", _errors["TmpVarID"]);
            _vm.TmpVarID = "abcdefghijklmnopq";
            Assert.AreEqual("VarID length is between 1 and 16 characters", _errors["TmpVarID"]);
            _vm.TmpVarID = "goal:12";
            StringAssert.StartsWith("VarID is exactly", _errors["TmpVarID"]);
        }

        [Test]
        public void SessionTimeIsHoursMinutesSeconds()
        {
            _vm.TmpSessionTimeStr = "21:05:30";
            Assert.AreEqual("", _errors["TmpSessionTimeStr"]);
            _vm.TmpSessionTimeStr = "25:05:30";
            Assert.AreEqual("Time must be defined", _errors["TmpSessionTimeStr"]);
        }
    }
}
