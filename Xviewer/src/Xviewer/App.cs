namespace Xviewer
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows;
    using GalaSoft.MvvmLight.Messaging;
    using SerializedMessages;
    using SerializedSettings;
    using TORBETOR.Player.Controller.SoftwarePlayer.WPF;
    using TORBETOR.SoftwarePlayer.Provider;
    using Xsecure;
    using Xviewer.CommandLine;
    using Xviewer.Log;
    using Xviewer.Metadata;
    using Xviewer.Services;
    using Xviewer.ViewModels;
    using Xviewer.Views;

    /// <summary>
    /// Xviewer.exe: checks the number of running viewers and the licence, then builds the player, the
    /// view models and the automation server and shows the main window.
    /// </summary>
    public class App : Application
    {
        public enum LicenseType { basic, extended }

        /// <summary>
        /// Numbers of the viewer in the licence (XSAdd32): the application, its basic module and its
        /// extended module (metadata edit and export).
        /// </summary>
        private const int LicenseApplication = 38;
        private const int LicenseModuleBasic = 1;
        private const int LicenseModuleExtended = 2;

        /// <summary> Number of other viewers running when this one started. </summary>
        public static int xviewerInstanceNb;
        public static Stopwatch perfWatch = new Stopwatch();
        public static LicenseType licenseType = LicenseType.basic;

        private PlayerController playerController;
        private AutomationServer automationServer;

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ShutdownMode = ShutdownMode.OnMainWindowClose;

            // The player is made first: its settings (MMEPlayerDll.ini) give the logs folder.
            var helper = new SoftwarePlayerCommandsCallbackHelper();
            var provider = new PlayerProvider(helper, "Xviewer");
            string logsPath = "";
            provider.GetConfig("LogsPath", ref logsPath);
            CLog.Log.Initialize(logsPath);
            CLog.Log.AddLog("Xviewer starting...");

            UserSettings.Instance.Init();
            Messages messages = Messages.Instance;

            xviewerInstanceNb = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length - 1;
            if (xviewerInstanceNb >= UserSettings.Instance.MaxNumberInstances)
            {
                CLog.Log.AddLog("Error. {0} viewers are already running", xviewerInstanceNb);
                CLog.Log.DoWriteLog();
                var tooMany = new MoreThanFourInstances(string.Format(messages.WarningFormatableTooManyInstances, UserSettings.Instance.MaxNumberInstances));
                // Runs after the window's own Loaded handler, which shows the message.
                tooMany.Loaded += (sender, args) => Shutdown();
                tooMany.Show();
                return;
            }

            XSAdd32Wrapper.log log = (message, values) => CLog.Log.AddLog(message, values);
            if (!XSAdd32Wrapper.S_CheckLicense("Xviewer", LicenseApplication, LicenseModuleBasic, true, log))
            {
                CLog.Log.DoWriteLog();
                Shutdown();
                return;
            }
            licenseType = XSAdd32Wrapper.S_CheckLicense("Xviewer extended", LicenseApplication, LicenseModuleExtended, false, log) ? LicenseType.extended : LicenseType.basic;
            CLog.Log.AddLog("License type is {0}", licenseType);

            MetadataReadWriter._appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Args.ParseCommandLine(e.Args);

            // The controller gets the provider's own description, which the provider fills on open.
            playerController = new PlayerController(provider, provider, provider.MediaDescription(), helper);
            IMessenger messenger = Messenger.Default;
            var dialogService = new DialogService();
            var windowManager = new WindowManager();
            var metadataViewModel = new MetadataViewModel(playerController, dialogService, messenger);
            var navigationViewModel = new PlayerNavigationViewModel(playerController, metadataViewModel, dialogService, windowManager, messenger);
            voidDelegateVoid close = () => Dispatcher.BeginInvoke(new Action(Shutdown));
            var viewModel = new ViewModel(playerController, navigationViewModel, metadataViewModel, dialogService, windowManager, messenger, close);
            navigationViewModel.MainViewModel = viewModel;
            automationServer = new AutomationServer(playerController, metadataViewModel, navigationViewModel, close);

            MainWindow = new NotFullScreen { DataContext = viewModel };
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (playerController != null)
                playerController.Dispose();
            CLog.Log.AddLog("Xviewer closed");
            CLog.Log.DoWriteLog();
            base.OnExit(e);
        }
    }
}
