using System;
using Lib.Common.Enum;
using NUnit.Framework;
using QUAVOVEX.MsgInterface;

namespace Tests.MsgInterface
{
    [TestFixture]
    public class LsmIdTests
    {
        [Test]
        public void LsmId_ParsesFullAndShortForm_AndRefusesUnknownCamera()
        {
            var id = new LsmId("000123B/005");

            Assert.AreEqual(1, id.PageNo);
            Assert.AreEqual(2, id.BankNo);
            Assert.AreEqual(3, id.ClipNo);
            Assert.AreEqual(123, id.PageNo_BankNo_ClipNo);
            Assert.AreEqual(CameraType.B, id.Camera);
            Assert.AreEqual(5, id.NetNo);
            Assert.AreEqual("123B", id.ShortValue);
            Assert.AreEqual("000123B/000", new LsmId("123B").Value);
            Assert.Catch<ArgumentException>(() => new LsmId("000123Z/005"));
        }
    }
}
