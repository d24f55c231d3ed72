using System.ServiceProcess;
using MCR.Plugins.Truck.Core.Logger;
using TruckManagerPluginService.Processor;

namespace TruckManagerPluginService
{
    /// <summary>
    /// The Windows service: runs the Ember+ processor from its start to its stop.
    /// </summary>
    public class PluginService : ServiceBase
    {
        public const string PluginServiceName = "TruckManagerPluginService";

        private IProcesser _processer;

        public PluginService()
        {
            ServiceName = PluginServiceName;
        }

        protected override void OnStart(string[] args)
        {
            LogWritter.WriteLog("T.M Plugin Service start", System.Diagnostics.TraceEventType.Information);
            _processer = EmberPlusServiceFactory.GetProcesser();
            _processer.Run();
        }

        /// <summary>
        /// The provider's threads end with the process.
        /// </summary>
        protected override void OnStop()
        {
            LogWritter.WriteLog("T.M Plugin Service stop", System.Diagnostics.TraceEventType.Information);
            _processer = null;
        }
    }
}
