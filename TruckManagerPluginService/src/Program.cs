/*
 * Entry point of a Windows service. Run interactively, it installs or uninstalls itself through
 * `ManagedInstallerClass`; otherwise it hands a `PluginService` to the service control manager.
 * The static constructor sets up logging and the unhandled-exception hook before `Main` runs.
 */
using MCR.Plugins.Truck.Core.Helper;
using MCR.Plugins.Truck.Core.Logger;
using System;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace TruckManagerPluginService
{
    static class Program
    {
        static Program()
        {
            LogWritter.Init(LogFileType.TruckManager, RegistorHelper.MultiCameraVersion);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Exception objects that are not `Exception` instances are not logged.
            if (e.ExceptionObject is Exception ex)
            {
                LogWritter.WriteLog(ex, "Plugin Service Exception.", System.Diagnostics.TraceEventType.Error);
            }
        }

        static void Main(string[] args)
        {
            try
            {
                if (Environment.UserInteractive)
                {
                    // Arguments are joined without separators, so a switch matches only when it is
                    // the sole argument; for example "--install" plus "x" becomes "--installx",
                    // and no action is taken.
                    string argv = string.Concat(args);
                    switch (argv)
                    {
                        case "--install":
                            ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                            break;

                        case "--uninstall":
                            // "/u" makes the installer uninstall the assembly at the given path.
                            ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                            break;
                    }
                }
                else
                {
                    // `ServiceBase.Run` blocks until the service stops, so the log line after it
                    // is written at shutdown.
                    ServiceBase.Run(new PluginService());
                    LogWritter.WriteLog("T.M Plugin Service run main func", System.Diagnostics.TraceEventType.Information);
                }
            }
            catch (Exception ex)
            {
                LogWritter.WriteLog(ex, "Start Service Exception.", System.Diagnostics.TraceEventType.Error);
            }
        }
    }
}
