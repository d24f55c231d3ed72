/*
 * Minimal contract for a processor that the service can start.
 */
namespace TruckManagerPluginService.Processor
{
    public interface IProcesser
    {
        void Run();
    }
}
