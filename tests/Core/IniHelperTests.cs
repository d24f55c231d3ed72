using System.IO;
using MultiCameraReview.Core.IniConfigurationProvider;
using NUnit.Framework;

namespace Tests.Core
{
    /// <summary>
    /// The data-access configuration read from its ini file through IniHelper (kernel32 profile functions).
    /// </summary>
    [TestFixture]
    public class IniHelperTests
    {
        private string _iniFile;

        [SetUp]
        public void SetUp()
        {
            _iniFile = Path.GetTempFileName();
            File.WriteAllText(_iniFile, "[DAClient]\r\nLowRes_DAClientNumber=4\r\n[Cache_LowRes]\r\nDiskCachePath = /cache/lowres\r\nDiskCacheSize_GB=200\r\nDiskCacheLivePercentage=25\r\n[Cache_HiRes]\r\nMemoryCacheSize_MB=512\r\n");
        }

        [Test]
        public void ValuesAreReadBySectionAndKey_AMissingKeyOrFileGivesEmpty()
        {
            var configuration = new MultireviewDataAcessConfiguration(_iniFile);

            Assert.AreEqual("4", configuration.DAClient_LowRes_DAClientNumber);
            Assert.AreEqual("/cache/lowres", configuration.Cache_LowRes_DiskCachePath);
            Assert.AreEqual(50f, float.Parse(configuration.Cache_LowRes_DiskCacheSize_GB));
            Assert.AreEqual("512", configuration.Cache_HiRes_MemoryCacheSize_MB);
            Assert.AreEqual(string.Empty, configuration.Cache_LowRes_MemoryUnitNum);
            var missing = new MultireviewDataAcessConfiguration(_iniFile + ".missing");
            Assert.AreEqual(string.Empty, missing.DAClient_LowRes_DAClientNumber);
            Assert.AreEqual(string.Empty, missing.Cache_LowRes_DiskCacheSize_GB);
        }

        [TearDown]
        public void TearDown()
        {
            File.Delete(_iniFile);
        }
    }
}
