using System.Collections.Generic;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.Helper.Log;
using MultiCameraReview.Core.IniConfigurationProvider;

namespace MultiCameraReview.UnitTest.Infrastructure
{
    /// <summary>
    /// Unit test context class. It holds all common data that are referenced
    /// by different unit tests.
    /// </summary>
    public class UnitTestContext
    {
        /// <summary>
        /// Gets or sets UnitTestMessenger instance.
        /// </summary>
        public static UnitTestMessenger MessengerInstance { get; set; }

        /// <summary>
        /// Gets or sets UnitTestLogger instance.
        /// </summary>
        public static UnitTestLogger LoggerInstance { get; set; }

        /// <summary>
        /// Gets or sets UnitTestDiskMonitoringFileSystemProvider instance.
        /// </summary>
        public static Test.Infrastructure.UnitTestDiskMonitoringFileSystemProvider DiskMonitoringFileSystemProviderInstance { get; set; }

        /// <summary>
        /// Gets or sets UnitTestDataAcessConfiguration instance.
        /// </summary>
        public static Test.Infrastructure.UnitTestDataAcessConfiguration DataAcessConfigurationInstance { get; set; }

        /// <summary>
        /// Gets or sets UnitTestServerConfigurationProvider instance.
        /// </summary>
        public static Test.Infrastructure.UnitTestServerConfigurationProvider UnitTestServerConfigurationProvider { get; set; }

        /// <summary>
        /// Initialize test environment.
        /// </summary>
        public static void InitializeTestEnvironment()
        {
            // The instances are created first and kept in the static properties so tests can
            // inspect the same objects the providers are given below.
            MessengerInstance = new UnitTestMessenger();
            LoggerInstance = new UnitTestLogger();
            DiskMonitoringFileSystemProviderInstance = new Test.Infrastructure.UnitTestDiskMonitoringFileSystemProvider();
            DataAcessConfigurationInstance = new Test.Infrastructure.UnitTestDataAcessConfiguration();
            UnitTestServerConfigurationProvider = new Test.Infrastructure.UnitTestServerConfigurationProvider();

            MessageSender.Initialize(MessengerInstance);
            LogWriter.Initialize(LoggerInstance);
            DataAccessConfigurationProvider.Initialize(DataAcessConfigurationInstance);
            DiskMonitoringFileSystemProvider.Initialize(DiskMonitoringFileSystemProviderInstance);
            // The server configuration starts with an empty dictionary, so no servers are
            // configured unless a test adds them.
            ServerConfigurationProvider.Initialize(UnitTestServerConfigurationProvider, new Dictionary<int, ServerConfiguration>());
        }
    }
}
