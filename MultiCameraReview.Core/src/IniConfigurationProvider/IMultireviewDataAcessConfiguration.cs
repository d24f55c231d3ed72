/*
 * Read-only data-access and cache settings for low and high resolution, each returned as a string,
 * so callers parse any numbers themselves. IniFilePath is the only member that can be set. Sizes
 * carry their unit in the member name: MB, KB or GB.
 */
namespace MultiCameraReview.Core.IniConfigurationProvider
{
    public interface IMultireviewDataAcessConfiguration
    {
        /// <summary>
        /// The only writable member here.
        /// </summary>
        string IniFilePath { get; set; }

        string DAClient_LowRes_DAClientNumber { get; }

        string DAPastProvider_Disable { get; }

        string DAPastProvider_BlockNumber { get; }

        string DAPastProvider_Reserved { get; }

        string Cache_LowRes_MemoryCacheSize_MB { get; }

        string Cache_LowRes_MemoryUnitSize_KB { get; }

        string Cache_LowRes_MemoryUnitNum { get; }

        string Cache_LowRes_DiskCacheSize_GB { get; }

        string Cache_LowRes_DiskBlockSize_MB { get; }

        string Cache_LowRes_DiskCachePath { get; }

        string DAClient_HiRes_DAClientNumber { get; }

        string Cache_HiRes_MemoryCacheSize_MB { get; }

        string Cache_HiRes_MemoryUnitSize_KB { get; }

        string Cache_HiRes_MemoryUnitNum { get; }
    }
}
