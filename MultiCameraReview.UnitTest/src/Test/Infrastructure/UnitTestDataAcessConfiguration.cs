/*
 * Test implementation of the data-access configuration: IniFilePath is a settable property, and
 * only the low-res disk cache size and disk cache path getters return fixed values. Every other
 * getter throws NotImplementedException, so code under test that reads any of them fails at once
 * and shows which setting it needed.
 */
using MultiCameraReview.Core.IniConfigurationProvider;
using System;

namespace MultiCameraReview.Test.Infrastructure
{
    public class UnitTestDataAcessConfiguration : IMultireviewDataAcessConfiguration
    {
        public string IniFilePath { get; set; }
        public string DAClient_LowRes_DAClientNumber { get { throw new NotImplementedException(); } }
        public string DAPastProvider_Disable { get { throw new NotImplementedException(); } }
        public string DAPastProvider_BlockNumber { get { throw new NotImplementedException(); } }
        public string DAPastProvider_Reserved { get { throw new NotImplementedException(); } }
        public string Cache_LowRes_MemoryCacheSize_MB { get { throw new NotImplementedException(); } }
        public string Cache_LowRes_MemoryUnitSize_KB { get { throw new NotImplementedException(); } }
        public string Cache_LowRes_MemoryUnitNum { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Returned as the string "70"; callers parse it themselves.
        /// </summary>
        public string Cache_LowRes_DiskCacheSize_GB { get { return "70"; } }
        public string Cache_LowRes_DiskBlockSize_MB { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Same path as the only drive that UnitTestDiskMonitoringFileSystemProvider treats as
        /// available, so cache monitoring built on these two sees a known drive.
        /// </summary>
        public string Cache_LowRes_DiskCachePath { get { return @"C:\cache"; } }

        public string DAClient_HiRes_DAClientNumber { get { throw new NotImplementedException(); } }
        public string Cache_HiRes_MemoryCacheSize_MB { get { throw new NotImplementedException(); } }
        public string Cache_HiRes_MemoryUnitSize_KB { get { throw new NotImplementedException(); } }
        public string Cache_HiRes_MemoryUnitNum { get { throw new NotImplementedException(); } }
    }
}
