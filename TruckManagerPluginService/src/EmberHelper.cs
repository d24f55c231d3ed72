using System.Configuration;

namespace TruckManagerPluginService
{
    /// <summary>
    /// Reads the Ember+ settings of the service from its configuration file
    /// (TruckManagerPluginService.exe.config, appSettings).
    /// </summary>
    public class EmberHelper
    {
        public static readonly EmberHelper instance = new EmberHelper();

        private const string PortKey = "EmberPlusPort";
        private const int DefaultPort = 9000;

        /// <summary>
        /// The TCP port the provider listens on; DefaultPort when the setting is missing.
        /// </summary>
        public int ReadPortByConfigure()
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(typeof(EmberHelper).Assembly.Location);
            var setting = configuration.AppSettings.Settings[PortKey];
            return setting == null ? DefaultPort : int.Parse(setting.Value);
        }
    }
}
