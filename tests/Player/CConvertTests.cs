extern alias CTorbetorUtil;
using System;
using System.Text;
using CTorbetorUtil::CTorbetorUtil;
using NUnit.Framework;

namespace Tests.Player
{
    /// <summary>CTorbetorUtil.CConvert (CTorbetorUtil): byte conversions and the creation date of a material id, which LorviVel.CConvert reads too.</summary>
    [TestFixture]
    public class CConvertTests
    {
        [Test]
        public void IntegersGoToBytesAndBack()
        {
            CConvert c = CConvert.Converter;
            Assert.AreEqual(0x0102030405060708UL, c.ByteArrayToUInt64(c.UInt64ToByteArray(0x0102030405060708UL)));
            Assert.AreEqual((short)-2, c.ByteArrayToInt16(c.Int16ToByteArray(-2)));
            Assert.AreEqual(-123456789, c.ByteArrayToInt32(c.Int32ToByteArray(-123456789)));
        }

        [Test]
        public void CreationDateComesOutOfTheMaterialId()
        {
            // The id's 8 characters hold 6 bits each; the seconds since 2002-01-01 sit above the low 5 bits.
            DateTime created = new DateTime(2014, 10, 5, 12, 34, 56);
            ulong value = (ulong)(created - new DateTime(2002, 1, 1)).TotalSeconds << 5;
            const string alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-+";
            char[] id = new char[8];
            for (int i = 0; i < 8; i++)
                id[7 - i] = alphabet[(int)((value >> (6 * i)) & 63)];

            DateTime date;
            Assert.IsTrue(CConvert.Converter.ExtractCreationDateFromMaterialId(Encoding.ASCII.GetBytes(new string(id)), out date));
            Assert.AreEqual(created, date);
            Assert.IsTrue(LorviVel.CConvert.Converter.ExtractCreationDateFromMaterialId(Encoding.ASCII.GetBytes(new string(id)), out date));
            Assert.AreEqual(created, date, "LorviVel's copy counts from the same 2002 base");

            Assert.IsFalse(CConvert.Converter.ExtractCreationDateFromMaterialId(new byte[4], out date));
        }
    }
}
