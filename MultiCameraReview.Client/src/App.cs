/*
 * Starts the review client: Main wires up the dependency container and the static service
 * instances, starts logging with a version banner, and then hands creation of the application to a
 * single-instance wrapper. That wrapper either runs LoadApplication<App> or, when this process is
 * not the first instance, shows an error box. Once the WPF application starts, OnStartup runs the
 * ComponentLoader steps in a fixed order. If reading the included servers fails, it stops the
 * application before the main content is loaded.
 */
namespace MultiCameraReview.Client
{
    using MultiCameraReview.Client.Properties;
    using MultiCameraReview.Common.Extensions;
    using MultiCameraReview.Controls.Components;
    using CoreHelper = MultiCameraReview.Core.Helper;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Diagnostics;
    using MultiCameraReview.Core.Helper;

    /// <summary>
    /// The new entry point. To setup DI we have to do this line by line
    /// For more information also please see this stackoverflow post
    /// http://stackoverflow.com/questions/14709092/create-a-custom-wpf-main-method
    /// </summary>
    public partial class App : Application, MultiCameraReview.Core.SinglnstanceWrapper.ISingleInstanceApp
    {
        #region EntryPoint
        [STAThread]
        static public void Main()
        {
            // Runs first so that the static Instance properties filled from the container are set
            // before any later step uses them.
            MultireviewInstaller.Bootstrap();

            // Prepare the LogWriter
            CoreHelper.LogWriter.Initialize(new CoreHelper.Log.DefaultMultireviewLogger());
            // Writes a row of 120 asterisks; the header below is computed with the same width and
            // fill character.
            CoreHelper.LogWriter.VersionLogInfo("".PadLeft(120, '*'));
            CoreHelper.LogWriter.VersionLogInfo(CoreHelper.LogWriter.ComputeHeader("Start MultiReview Version {0}", 120, '*', ComponentLoader.ApplicationVersion));

            ComponentLoader.RegistorDispatcher();
            ComponentLoader.LoadLogComponets();

            // Ensure only one instance of MultiReview is running
            try
            {
                // LoadApplication<App> is passed as the callback for the first instance; the
                // lambda is the alternative path, which shows an error box with a resource text
                // instead of loading the application.
                Core.SinglnstanceWrapper.SingleInstanceWrapper.InitializeAsFirstInstance(ComponentLoader.LoadApplication<App>, () =>
                {
                    MessageBoxWrapper.SendToErrorBox(Client.Properties.Resources.ExsitRunInstance, MessageBoxGuids.ButtonA);
                });

            }
            catch (Exception ex)
            {
                // Exceptions thrown within this call are only logged as critical, and Main then
                // returns.
                CoreHelper.LogWriter.Write(TraceEventType.Critical, "App::Application can't start", ex);
            }
        }
        #endregion


        /// <summary>
        /// On Application start we do here our main initializing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            ComponentLoader.ApplyThemes();
            ComponentLoader.RegisterApplicationShutdownMode();
            ComponentLoader.LoadLanguageSource();
            ComponentLoader.RegisterApplicationExitListener();
            ComponentLoader.LoadLinxManager();
            ComponentLoader.CheckLicense();
            ComponentLoader.LoadEnableStoryBordMode();
            ComponentLoader.LoadShiftEFunctionMode();
            ComponentLoader.LoadSaveModeVisibilityList();
            ComponentLoader.SetUdpLogEnable();
            ComponentLoader.InitializeComponents();
            ComponentLoader.LoadExceptionFrame();
            ComponentLoader.LoadLastSession();

            // On a false result the error is shown and the app shuts down; the return keeps
            // LoadMainContent from running, since Shutdown does not stop the current method.
            if (!Common.ServerManager.ReadIncludedServers())
            {
                MessageBoxWrapper.SendToErrorBox("The IncludedServersIPs.txt exists in config folder but contains bad formatted IP address." +
                                                   "\nPlease put one MTPC IP Address per line.\nSee Multireview.log for details", MessageBoxGuids.ButtonA);
                App.Current.Shutdown();
                return;
            }

            ComponentLoader.LoadMainContent();
        }

        /// <summary>
        /// The args are not read; this always returns true.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            return true;
        }
    }
}
