
/*
 * Exposes settings from an INI file as string properties, each tied to a fixed section and key.
 * Every read goes through GetValue, which returns an empty string when the path is empty or the
 * file is absent, and otherwise asks an IniHelper created on first use. Most properties read the
 * file again on each access. The four low-resolution disk cache settings keep their first
 * non-empty value in a backing field. The disk cache size is not the raw setting but the
 * configured size scaled by the live percentage.
 */
namespace MultiCameraReview.Core.IniConfigurationProvider
{
    public class MultireviewDataAcessConfiguration : IMultireviewDataAcessConfiguration
    {
        public MultireviewDataAcessConfiguration(string iniFilePath)
        {
            IniFilePath = iniFilePath;
        }

        /// <summary>
        /// The file-existence check runs on every call, so a file removed later yields empty
        /// strings even after the helper exists; the helper is built on the first read that finds
        /// the file, then reused.
        /// </summary>
        private string GetValue(string section, string key)
        {
            if (string.IsNullOrEmpty(IniFilePath) || !System.IO.File.Exists(IniFilePath))
            {
                return string.Empty;
            }

            if (iniHelper == null)
            {
                iniHelper = new IniHelper(IniFilePath);
            }
            return iniHelper.IniReadValue(section, key);
        }
        IniHelper iniHelper { get; set; }

        /// <summary>
        /// A null or empty field means not yet read, so an empty INI value is looked up again on
        /// every access instead of being cached.
        /// </summary>
        private string _Cache_LowRes_DiskCacheLivePercentage;
        private string _Cache_LowRes_DiskCacheSize_GB;
        private string _Cache_LowRes_DiskBlockSize_MB;
        private string _Cache_LowRes_DiskCachePath;

        public string IniFilePath { get; set; }
        public string DAClient_LowRes_DAClientNumber { get { return GetValue("DAClient", "LowRes_DAClientNumber"); } }



        public string DAPastProvider_Disable { get { return GetValue("DAPastProvider", "Disable"); } }
        public string DAPastProvider_BlockNumber { get { return GetValue("DAClient", "BlockNumber"); } }
        public string DAPastProvider_Reserved { get { return GetValue("DAClient", "Reserved"); } }
        public string Cache_LowRes_MemoryCacheSize_MB { get { return GetValue("Cache_LowRes", "MemoryCacheSize_MB"); } }
        public string Cache_LowRes_MemoryUnitSize_KB { get { return GetValue("Cache_LowRes", "MemoryUnitSize_KB"); } }
        public string Cache_LowRes_MemoryUnitNum { get { return GetValue("Cache_LowRes", "MemoryUnitNum"); } }

        public string Cache_LowRes_DiskCacheLivePercentage
        {
            get
            {
                if (string.IsNullOrEmpty(_Cache_LowRes_DiskCacheLivePercentage))
                {
                    _Cache_LowRes_DiskCacheLivePercentage = GetValue("Cache_LowRes", "DiskCacheLivePercentage");
                }
                return _Cache_LowRes_DiskCacheLivePercentage;
            }
        }
        /// <summary>
        /// The field caches the raw size, not the scaled result, so the product is recomputed on
        /// each read.
        /// </summary>
        public string Cache_LowRes_DiskCacheSize_GB
        {
            get
            {
                if (string.IsNullOrEmpty(_Cache_LowRes_DiskCacheSize_GB))
                {
                    _Cache_LowRes_DiskCacheSize_GB = GetValue("Cache_LowRes", "DiskCacheSize_GB");
                }

                // An empty value reads as empty, like the other settings; float.Parse still throws
                // FormatException if a value is not a number in the current culture.
                if (string.IsNullOrEmpty(_Cache_LowRes_DiskCacheSize_GB) || string.IsNullOrEmpty(Cache_LowRes_DiskCacheLivePercentage))
                {
                    return string.Empty;
                }
                float f = float.Parse(_Cache_LowRes_DiskCacheSize_GB);
                float f2 = float.Parse(Cache_LowRes_DiskCacheLivePercentage);
                // The size is scaled by the percentage: size "200" and percentage "75" give 200 *
                // 75 / 100 = 150, returned as "150". The current culture is used here as well as
                // in float.Parse.
                return (f * f2 / 100).ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }
        public string Cache_LowRes_DiskBlockSize_MB
        {
            get
            {
                if (string.IsNullOrEmpty(_Cache_LowRes_DiskBlockSize_MB))
                {
                    _Cache_LowRes_DiskBlockSize_MB = GetValue("Cache_LowRes", "DiskBlockSize_MB");
                }
                return _Cache_LowRes_DiskBlockSize_MB;
            }
        }
        public string Cache_LowRes_DiskCachePath
        {
            get
            {
                if (string.IsNullOrEmpty(_Cache_LowRes_DiskCachePath))
                {
                    _Cache_LowRes_DiskCachePath = GetValue("Cache_LowRes", "DiskCachePath");
                }

                return _Cache_LowRes_DiskCachePath;
            }
        }

        /// <summary>
        /// Unlike the low-resolution disk settings, these high-resolution settings keep no backing
        /// field and call GetValue on every access.
        /// </summary>
        public string DAClient_HiRes_DAClientNumber { get { return GetValue("DAClient_HiRes", "DAClientNumber"); } }
        public string Cache_HiRes_MemoryCacheSize_MB { get { return GetValue("Cache_HiRes", "MemoryCacheSize_MB");; } }
        public string Cache_HiRes_MemoryUnitSize_KB { get { return GetValue("Cache_HiRes", "MemoryUnitSize_KB");; } }
        public string Cache_HiRes_MemoryUnitNum { get { return GetValue("Cache_HiRes", "MemoryUnitNum");; } }
    }
}
