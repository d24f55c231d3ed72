/*
 * Contract for persisting and loading the session settings.
 */
using MultiCameraReview.Common;

namespace TruckManagerPluginService.Service
{
    internal interface IProductParameters
    {

        bool Save(SessionRoot sessionRoot);


        SessionRoot Get();
    }
}
