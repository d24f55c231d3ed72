/*
 * Queries, starts and stops Windows services by name. Start and stop send the request, then poll
 * once a second for up to StartStopDelaySec seconds. They return without error whether or not the
 * target state was reached.
 */
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Lib.Common.Helper
{
    public static class ServiceManager
    {
        #region Public Methods and Operators

        public static bool ServiceIsExist(string serviceName)
        {
            // Names are matched exactly and case-sensitively against ServiceName, not the display
            // name.
            return ServiceController.GetServices().Any(s => s.ServiceName == serviceName);
        }

        public static bool ServiceIsRunning(string serviceName)
        {
            return
                ServiceController.GetServices()
                    .Any(s => s.ServiceName == serviceName && s.Status == ServiceControllerStatus.Running);
        }

        public static void StopService(string serviceName)
        {
            var serviceController = new ServiceController(serviceName);
            if (serviceController.Status == ServiceControllerStatus.Running)
            {
                serviceController.Stop();
                // Refresh reads the status before the one-second sleep, so each check reflects the
                // state at the start of that second.
                for (var i = 0; i < StartStopDelaySec; i++)
                {
                    serviceController.Refresh();
                    Thread.Sleep(1000);
                    if (serviceController.Status == ServiceControllerStatus.Stopped)
                    {
                        break;
                    }
                }
            }
        }

        public static void StartService(string serviceName)
        {
            var serviceController = new ServiceController(serviceName);
            // A service that is already starting is left alone, so no second Start request is
            // sent.
            if (serviceController.Status != ServiceControllerStatus.Running
                && serviceController.Status != ServiceControllerStatus.StartPending)
            {
                serviceController.Start();
                for (var i = 0; i < StartStopDelaySec; i++)
                {
                    serviceController.Refresh();
                    Thread.Sleep(1000);
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        break;
                    }
                }
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Number of one-second polls, giving a wait of roughly 60 seconds at most.
        /// </summary>
        private const int StartStopDelaySec = 60;

        #endregion
    }
}
