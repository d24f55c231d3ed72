using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Lib.Base;
using Lib.License;
using MultiCameraReview.Common;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.IniConfigurationProvider;
using MultiCameraReview.Core.SinglnstanceWrapper;
using ObroRen;

namespace MultiCameraReview.Controls.Components
{
    /// <summary>
    /// The start of the client, step by step: App.Main and App.OnStartup call these in order.
    /// </summary>
    public static class ComponentLoader
    {
        public const string LicenseApplicationName = "MultiReview";
        public const int LicenseApplicationNumber = 40;
        public const int LicenseModuleNumber = 1;

        private const string ThemesFolder = "Themes";
        private const string DataAccessIniFile = "MMEPlayerDll.ini";
        private const string UdpLogEnableSetting = "UdpLogEnable";

        /// <summary>
        /// Version of the client executable.
        /// </summary>
        public static string ApplicationVersion
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(ComponentLoader).Assembly).GetName().Version.ToString(); }
        }

        /// <summary>
        /// Modes in which the storyboard is enabled (assembly attribute of the client).
        /// </summary>
        public static List<ModeType> StoryBoardEnabledModes { get; private set; }

        /// <summary>
        /// Modes in which Shift+E is enabled (assembly attribute of the client).
        /// </summary>
        public static List<ModeType> ShiftEFunctionEnabledModes { get; private set; }

        /// <summary>
        /// Modes in which the save mode shows (assembly attribute of the client).
        /// </summary>
        public static List<ModeType> SaveModeVisibilityList { get; private set; }

        /// <summary>
        /// Whether each log line also goes to the diagnostic (UDP) channel.
        /// </summary>
        public static bool IsUdpLogEnabled { get; private set; }

        #region Main

        /// <summary>
        /// Called on the main (UI) thread before the application exists: its dispatcher becomes the
        /// one the messenger delivers on.
        /// </summary>
        public static void RegistorDispatcher()
        {
            LogWriter.Write(TraceEventType.Information, "ComponentLoader::RegistorDispatcher thread {0}", DispatcherHelper.UiDispatcher.Thread.ManagedThreadId);
        }

        public static void LoadLogComponets()
        {
            LogWriter.WriteApplicationHeader("MultiReview {0}", 120, '*', ApplicationVersion);
            LogWriter.Write(TraceEventType.Information, "ComponentLoader::LoadLogComponets OS:{0} Machine:{1} 64bit:{2}",
                Environment.OSVersion, Environment.MachineName, Environment.Is64BitProcess);
        }

        /// <summary>
        /// Runs the application: called for the first instance only.
        /// </summary>
        public static void LoadApplication<T>() where T : Application, new()
        {
            var application = new T();
            application.Run();
        }

        #endregion

        #region OnStartup

        /// <summary>
        /// Merges the theme dictionaries deployed beside the executable (Themes\*.xaml).
        /// </summary>
        public static void ApplyThemes()
        {
            var themesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ThemesFolder);
            if (!Directory.Exists(themesPath))
            {
                return;
            }
            foreach (var themeFile in Directory.GetFiles(themesPath, "*.xaml"))
            {
                using (var stream = File.OpenRead(themeFile))
                {
                    Application.Current.Resources.MergedDictionaries.Add((ResourceDictionary)XamlReader.Load(stream));
                }
            }
        }

        public static void RegisterApplicationShutdownMode()
        {
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        public static void LoadLanguageSource()
        {
            LanguageResourceManager.Instance.Initailization(Application.Current.Dispatcher);
        }

        public static void RegisterApplicationExitListener()
        {
            Application.Current.Exit += (sender, e) =>
            {
                LogWriter.Write(TraceEventType.Information, "ComponentLoader::Application exit code {0}", e.ApplicationExitCode);
                // The page, bank and settings the user changed are there at the next start.
                SessionManager.Instance.FlushSession();
                LinXManager.Instance.UnInitialize();
            };
        }

        /// <summary>
        /// Hands the LAL object to LinXManager, starts it and discovers the servers.
        /// </summary>
        public static void LoadLinxManager()
        {
            LinXManager.Instance.SetLalObject(new QUAVOVEX_LALComInterfaceClass());
            if (!LinXManager.Instance.Initialize())
            {
                LogWriter.Write(TraceEventType.Error, "ComponentLoader::LoadLinxManager LinX did not start");
                return;
            }
            ServerManager.DiscoverServers();
        }

        /// <summary>
        /// Without a valid licence the user is told and the application stops.
        /// </summary>
        public static void CheckLicense()
        {
            string message;
            if (!ValidateLicense(out message))
            {
                MessageBoxWrapper.SendToErrorBox(message, MessageBoxGuids.ButtonA);
                // OnStartup goes on after this call: the process ends here so no later step runs.
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// The licence check of the client (XSAdd32): false with the reason when the licence is not valid.
        /// </summary>
        public static bool ValidateLicense(out string message)
        {
            var isValid = false;
            string reason = null;
            XSAdd32Wrapper.S_CheckLicense(LicenseApplicationName, LicenseApplicationNumber, LicenseModuleNumber, (sender, e) =>
            {
                isValid = e.IsValid;
                reason = e.Message;
                if (e.IsValid && e.DaysRemaining != 0)
                {
                    LogWriter.Write(TraceEventType.Warning, "ComponentLoader::CheckLicense {0} days remaining", e.DaysRemaining);
                }
            });
            message = reason;
            LogWriter.Write(isValid ? TraceEventType.Information : TraceEventType.Critical, "ComponentLoader::CheckLicense valid:{0} {1}", isValid, reason);
            return isValid;
        }

        public static void LoadEnableStoryBordMode()
        {
            var attribute = GetClientAttribute<StoryBoardModeEnableAttribute>();
            StoryBoardEnabledModes = attribute != null ? attribute.EnableModeList : new List<ModeType>();
        }

        public static void LoadShiftEFunctionMode()
        {
            var attribute = GetClientAttribute<ShiftEFunctionEnableAttribute>();
            ShiftEFunctionEnabledModes = attribute != null ? attribute.EnableModeList : new List<ModeType>();
        }

        public static void LoadSaveModeVisibilityList()
        {
            var attribute = GetClientAttribute<SaveModeVisibilityListAttribute>();
            SaveModeVisibilityList = attribute != null ? attribute.EnableModeList : new List<ModeType>();
        }

        /// <summary>
        /// appSettings UdpLogEnable (true/false, default false).
        /// </summary>
        public static void SetUdpLogEnable()
        {
            bool isEnabled;
            IsUdpLogEnabled = bool.TryParse(ConfigurationManager.AppSettings[UdpLogEnableSetting], out isEnabled) && isEnabled;
            LogWriter.Write(TraceEventType.Information, "ComponentLoader::SetUdpLogEnable {0}", IsUdpLogEnabled);
        }

        /// <summary>
        /// Environment checks (shuttle device, firewall, VC++ runtime) and the monitoring's providers.
        /// </summary>
        public static void InitializeComponents()
        {
            EnvironmentHelper.UpdateEnvironment();
            LogWriter.Write(TraceEventType.Information, "ComponentLoader::InitializeComponents shuttle device installed:{0}", EnvironmentHelper.IsShuttleDeviceInstalled);
            if (!EnvironmentHelper.IsFirewalldisabled())
            {
                LogWriter.Write(TraceEventType.Warning, "ComponentLoader::InitializeComponents the firewall is enabled");
            }
            if (!EnvironmentHelper.CheckCppComponents())
            {
                LogWriter.Write(TraceEventType.Warning, "ComponentLoader::InitializeComponents the VC++ runtime is missing");
            }

            DataAccessConfigurationProvider.Initialize(new MultireviewDataAcessConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataAccessIniFile)));
            DiskMonitoringFileSystemProvider.Initialize(new DiskMonitoringFileSystemProvider());
            ServerConfigurationProvider.Initialize(new ServerConfigurationProvider(), ServerConfigurationProvider.BuildConfiguration());
        }

        /// <summary>
        /// Unhandled exceptions of every thread are logged; the UI thread's are shown and survived.
        /// </summary>
        public static void LoadExceptionFrame()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                LogWriter.Write(TraceEventType.Critical, "ComponentLoader::UnhandledException", e.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (sender, e) =>
            {
                LogWriter.Write(TraceEventType.Error, "ComponentLoader::UnobservedTaskException", e.Exception);
                e.SetObserved();
            };
            Application.Current.DispatcherUnhandledException += (sender, e) =>
            {
                LogWriter.Write(TraceEventType.Critical, "ComponentLoader::DispatcherUnhandledException", e.Exception);
                MessageBoxWrapper.SendToErrorBox(e.Exception.Message, MessageBoxGuids.ButtonA);
                e.Handled = true;
            };
        }

        /// <summary>
        /// The last session (Config\MCR.ConfigFile.cfg, written with the defaults when there is none):
        /// the main window's clip grid starts from its page, bank and server.
        /// </summary>
        public static void LoadLastSession()
        {
            SessionManager.Instance.LoadLastSession();
        }

        public static void LoadMainContent()
        {
            var mainWindow = new MainContentWindow();
            Application.Current.MainWindow = mainWindow;
            mainWindow.Show();
            // From here on SessionManager also writes the player, storyboard and timeline sessions.
            MCRTimeline.Services.ApplicationSession.RealTimeApplicationState = MCRTimeline.Services.ApplicationState.Running;
        }

        #endregion

        private static T GetClientAttribute<T>() where T : Attribute
        {
            var assembly = Assembly.GetEntryAssembly() ?? typeof(ComponentLoader).Assembly;
            return assembly.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }
    }
}
