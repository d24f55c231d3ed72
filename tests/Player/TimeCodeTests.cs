extern alias CTorbetorUtil;
using CIPRemoteConstants = CTorbetorUtil::CIPRemoteConstants;
using TcConverters = CTorbetorUtil::TcConverters;
using TimeCode = CTorbetorUtil::TimeCode;
using System;
using NUnit.Framework;

namespace Tests.Player
{
    /// <summary>Global TimeCode and TcConverters (CTorbetorUtil): string to UInt64 to fields.</summary>
    [TestFixture]
    public class TimeCodeTests
    {
        [Test]
        public void PalStringGoesToUInt64AndBackToItsFields()
        {
            ulong tc64 = TcConverters.ConvertFromStringToUInt64("10:20:30:12", CIPRemoteConstants.LSM_Video.Std_Pal, CIPRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC);

            TimeCode tc = TimeCode.CreateTimeCodeFromUInt64(tc64);
            Assert.AreEqual(new[] { 10, 20, 30 }, new[] { tc.Hour, tc.Minute, tc.Second });
            Assert.AreEqual(12u, tc.Frame);
            Assert.AreEqual(CIPRemoteConstants.LSM_Video.Std_Pal, tc.VideoFormat);
            Assert.IsFalse(tc.IsDrop());
            Assert.AreEqual(tc64, TimeCode.GetUInt64FromTimeCode(tc));
        }

        [Test]
        public void NtscDropStringKeepsItsStandardThroughTheXviewerEnums()
        {
            ulong tc64 = TcConverters.ConvertFromStringToUInt64("01:00:00;02.", CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop, CTorbetorUtil::Xviewer.TimeCode.tctype.TC_TYPE_HANC_LTC);

            TimeCode tc = TimeCode.CreateTimeCodeFromUInt64(tc64);
            Assert.AreEqual(CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop, tc.VideoFormat);
            Assert.AreEqual(CIPRemoteConstants.TC_TYPE.TC_TYPE_HANC_LTC, tc.Type);
            Assert.AreEqual(new[] { 1, 0, 0 }, new[] { tc.Hour, tc.Minute, tc.Second });
            Assert.AreEqual(2u, tc.Frame);
        }

        [Test]
        public void MalformedStringGivesZeroAndEmptyStringGivesMaxValue()
        {
            Assert.AreEqual(0UL, TcConverters.ConvertFromStringToUInt64("10:00:00", CIPRemoteConstants.LSM_Video.Std_Pal, CIPRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC));
            Assert.AreEqual(0UL, TcConverters.ConvertFromStringToUInt64("25:00:00:00", CIPRemoteConstants.LSM_Video.Std_Pal, CIPRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC));
            Assert.AreEqual(UInt64.MaxValue, TcConverters.ConvertFromStringToUInt64("", CIPRemoteConstants.LSM_Video.Std_Pal, CIPRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC));
            Assert.IsTrue(TimeCode.CreateTimeCodeFromUInt64(UInt64.MaxValue).IsNull());
        }
    }
}
