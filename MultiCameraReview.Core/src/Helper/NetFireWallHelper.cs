using MultiCameraReview.Core.Extentions;
using NetFwTypeLib;
using System;
using System.Diagnostics;
using System.IO;

namespace MultiCameraReview.Core.Helper
{
    public class NetFireWallHelper
    {
        /// <summary>
        /// Both COM objects are created in the static initializer. If either fails, every member
        /// throws TypeInitializationException for the rest of the process.
        /// </summary>
        private static readonly INetFwMgr _fireWallHelper = (INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
        private static readonly INetFwPolicy2 _fireWallProfile = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));

        /// <summary>
        /// Reads only the current profile through INetFwMgr, while SetFirWallState writes every
        /// profile through INetFwPolicy2.
        /// </summary>
        public static bool IsFirewallEnalbled()
        {
            return _fireWallHelper.LocalPolicy.CurrentProfile.FirewallEnabled;
        }

        public static void EnableFireWall()
        {
            SetFirWallState(true);
        }
        public static void DisableFireWall()
        {
            SetFirWallState(false);
        }
        private static void SetFirWallState(bool state)
        {
            // NET_FW_PROFILE2_ALL switches domain, private and public profiles at once. Changing
            // firewall state needs administrator rights.
            _fireWallProfile.FirewallEnabled[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL] = state;
        }
        public static void ResetDefaultPolicy()
        {
            // Resets the whole firewall configuration, not just this application's entry.
            _fireWallHelper.RestoreDefaults();
        }
        /// <summary>
        /// Adds this executable to the current profile only, named after the process.
        /// </summary>
        public static void AuthorizedApplication()
        {
            var apprule = (INetFwAuthorizedApplication)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication"));
            apprule.Name = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName);
            string procImgFileName = Environment.CommandLine.FixPath();
            apprule.ProcessImageFileName = procImgFileName;
            apprule.Enabled = true;
            _fireWallHelper.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(apprule);
        }

        public static void DisAuthorizedApplication()
        {
            _fireWallHelper.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(Environment.CommandLine);
        }


        private static bool InvokeCheckAuthorizedApplication()
        {
            bool isExist = false;

            string procImgFileName = Environment.CommandLine.FixPath();

            foreach (INetFwAuthorizedApplication item in _fireWallHelper.LocalPolicy.CurrentProfile.AuthorizedApplications)
            {
                LogWriter.Write(TraceEventType.Information, "NetFirewallHelper::Found AuthorizedApplication:{0}=>{1}", item.ProcessImageFileName, procImgFileName);
                // Windows paths are case-insensitive, so the comparison ignores case. Every entry
                // seen is logged.
                if (item.ProcessImageFileName.Equals(procImgFileName,StringComparison.OrdinalIgnoreCase))
                {
                    isExist = true;
                    break;
                }
            }
            return isExist;

        }
        public static bool CheckAuthorizedApplication()
        {
            return InvokeCheckAuthorizedApplication();
        }
    }

}
