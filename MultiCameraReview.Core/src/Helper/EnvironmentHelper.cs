using System.Diagnostics;
using Lib.Base;
using MultiCameraReview.Core.Core;
using Microsoft.Win32;
using System;


namespace MultiCameraReview.Core.Helper
{
    public class EnvironmentHelper
    {
        private static string RegeditName = @"SOFTWARE\Contour Design\";
        private static string KeyPath = "Install Path";
        private static string MCREnvironment = "Path";

        public static bool IsShuttleDeviceInstalled { get; private set; }

        /// <summary>
        /// The device counts as installed only when the key and its "Install Path" value both
        /// exist. Only the process-level Path is changed; user and system Path stay untouched.
        /// </summary>
        public static void UpdateEnvironment()
        {
            RegistryKey shuttleRegedit = Registry.LocalMachine.OpenSubKey(RegeditName, RegistryKeyPermissionCheck.ReadSubTree);
            IsShuttleDeviceInstalled = shuttleRegedit != null;

            if (!IsShuttleDeviceInstalled)
            {
                return;
            }

            if (shuttleRegedit == null)
            {
                return;
            }

            object keyValue = shuttleRegedit.GetValue(KeyPath);
            IsShuttleDeviceInstalled = keyValue != null;
            if (!IsShuttleDeviceInstalled)
            {
                return;
            }
            // The match is a substring test that includes the trailing backslash. "C:\X" already
            // in Path does not match "C:\X\", so the entry is appended again.
            string shuttleInstallPath = keyValue + @"\";
            string oldEnvironment = Environment.GetEnvironmentVariable(MCREnvironment, EnvironmentVariableTarget.Process);
            bool isChanged = false;
            // An empty or missing Path becomes the install path alone; otherwise the path is
            // appended after a ';'.
            if (oldEnvironment.IsNullOrEmpty())
            {
                oldEnvironment = shuttleInstallPath;
                isChanged = true;
            }
            else if (oldEnvironment != null && !oldEnvironment.Contains(shuttleInstallPath))
            {
                oldEnvironment += ";" + shuttleInstallPath;
                isChanged = true;
            }
            if (isChanged)
            {
                Environment.SetEnvironmentVariable(MCREnvironment, oldEnvironment, EnvironmentVariableTarget.Process);
            }
        }
        /// <summary>
        /// True when the firewall of the current profile is off.
        /// </summary>
        public static bool IsFirewalldisabled()
        {
            return CheckIfFirewallIsDisabled();
        }
        private static bool CheckIfFirewallIsDisabled()
        {
            LogWriter.Write(TraceEventType.Information, "EnvironmentHelper::CheckIfFirwallIsDisabled Start Check FW....");
            return !NetFireWallHelper.IsFirewallEnalbled();
        }
        /// <summary>
        /// Returns the checker's result for the given C++ runtime versions.
        /// </summary>
        public static bool CheckCppComponents()
        {
            LogWriter.Write(TraceEventType.Information, "EnvironmentHelper::CheckCppComponents Start Check CPP....");
            return VisualeCpluspluseChecker.Check("12.0", "12.0.21005");
        }
        
    }
}
