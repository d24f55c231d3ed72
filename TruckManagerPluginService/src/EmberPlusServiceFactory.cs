/*
 * Supplies the `IProcesser` used by the service, which is always a new `EmberPlusProcesser`.
 */
using TruckManagerPluginService.Processor;

namespace TruckManagerPluginService
{
    public static class EmberPlusServiceFactory
    {
        public static IProcesser GetProcesser()
        {
            return new EmberPlusProcesser();
        }
    }
}
