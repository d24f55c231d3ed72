using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.IniConfigurationProvider;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Created once by the installer: measures the low-res disk cache at a fixed period once the
    /// cache folder of the data-access configuration exists.
    /// </summary>
    public class CacheStartWatcher
    {
        private const int MonitoringPeriodMs = 30000;

        private readonly CacheMonitoring _cacheMonitoring = new CacheMonitoring();
        private readonly Timer _timer;

        public CacheStartWatcher()
        {
            _timer = new Timer(OnTick, null, MonitoringPeriodMs, MonitoringPeriodMs);
        }

        private void OnTick(object state)
        {
            try
            {
                var configuration = DataAccessConfigurationProvider.Instance;
                if (configuration == null || DiskMonitoringFileSystemProvider.Instance == null || ServerConfigurationProvider.Instance == null)
                {
                    return;
                }
                var cachePath = configuration.Cache_LowRes_DiskCachePath;
                if (string.IsNullOrEmpty(cachePath) || !Directory.Exists(cachePath))
                {
                    return;
                }
                _cacheMonitoring.DoCacheMonitoring(cachePath);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Error, "CacheStartWatcher::OnTick", ex);
            }
        }
    }
}
