/*
 * Stores and loads a `SessionRoot` as XML under a fixed folder inside the common application-data
 * directory. `Save` writes `PlugInConfig\TruckManager.plugin`, creating the folder if needed, and
 * then generates verification data for that file. `Get` reads `MCR.ConfigFile.cfg` from the config
 * folder itself, which is a different file from the one `Save` writes. Failures are logged and
 * reported as false or null.
 */
using Lib.Base;
using Lib.Base.Extensions;
using MCR.Plugins.Truck.Core.Logger;
using System;
using System.IO;
using MultiCameraReview.Common;

namespace TruckManagerPluginService.Service
{
    internal class ParametersFile : IProductParameters
    {
        public string McrConfigPath { get; private set; }

        private readonly string _tmCfgFileName = "TruckManager.plugin";

        private readonly string _mcrCgfFile = "MCR.ConfigFile.cfg";

        public ParametersFile()
        {
            McrConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"TORBETOR Broadcast Equipment\Multireview\Config");
        }

        /// <summary>
        /// Returns true only if both writing the XML and generating verification succeed.
        /// Exceptions from `CreateDirectory` are not caught here and reach the caller.
        /// </summary>
        public bool Save(SessionRoot sessionRoot)
        {
            var pluginFolder = Path.Combine(McrConfigPath, "PlugInConfig");

            if (!Directory.Exists(pluginFolder))
            {
                Directory.CreateDirectory(pluginFolder);
            }

            var pluginCfg = Path.Combine(pluginFolder, _tmCfgFileName);
            var saveRes = FlushSessionToFile(sessionRoot, pluginCfg);

            if (saveRes)
            {
                return Siging(pluginCfg);
            }
            return false;
        }

        private bool FlushSessionToFile(SessionRoot sessionRoot, string filePath)
        {
            try
            {
                // Serialization and writing share one try, so either kind of failure yields false
                // with the message logged.
                var xml = sessionRoot.ToXml();
                File.WriteAllText(filePath, xml);
            }
            catch (Exception e)
            {
                LogWritter.WriteLog("ParametersFile:Save Exception:{0}", e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generates verification data for the written file; a non-empty error message from the
        /// library counts as failure and is logged.
        /// </summary>
        private bool Siging(string path)
        {
            Lib.Verification.FileVerification.GenerateVerification(path, out var errMsg, false);

            if (!errMsg.IsNullOrEmpty())
            {
                LogWritter.Error(errMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the file is missing, empty or whitespace, or fails to parse as XML.
        /// </summary>
        public SessionRoot Get()
        {
            try
            {
                var path = Path.Combine(McrConfigPath, _mcrCgfFile);
                var str = ReadAllText(path);

                SessionRoot root = null;
                if (!string.IsNullOrWhiteSpace(str))
                {
                    root = str.ToObjectFromXml<SessionRoot>();
                }

                return root;
            }
            catch (Exception ex)
            {
                LogWritter.WriteLog(ex, "ParametersFile Get.", System.Diagnostics.TraceEventType.Error);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string when the file does not exist or cannot be read, and logs the
        /// read error, so `Get` treats both cases like an empty file.
        /// </summary>
        private string ReadAllText(string path)
        {
            string str = string.Empty;

            try
            {
                if (!File.Exists(path))
                {
                    return string.Empty;
                }
                str = File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                LogWritter.WriteLog(ex, "ParametersFile ReadAllText.", System.Diagnostics.TraceEventType.Error);
            }
            return str;
        }
    }
}
