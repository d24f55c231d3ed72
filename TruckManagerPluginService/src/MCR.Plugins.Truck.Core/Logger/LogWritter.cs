using System;
using System.Diagnostics;
using System.IO;

namespace MCR.Plugins.Truck.Core.Logger
{
    /// <summary>
    /// The plug-ins' log: hands on to Lib.AppLog.Logger, in
    /// CommonApplicationData\TORBETOR Broadcast Equipment\Multireview\Log\&lt;LogFileType&gt;.
    /// </summary>
    public static class LogWritter
    {
        private static string _category = "Plugin";

        public static void Init(LogFileType logFileType, string version)
        {
            _category = logFileType.ToString();
            global::Lib.AppLog.Logger.Init(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"TORBETOR Broadcast Equipment\Multireview\Log", _category), 10240);
            WriteLog(string.Format("{0} log started, MultiReview version {1}", _category, version), TraceEventType.Information);
        }

        public static void WriteLog(string message, TraceEventType eventType)
        {
            WriteLog(null, message, eventType);
        }

        public static void WriteLog(Exception exception, string message, TraceEventType eventType)
        {
            switch (eventType)
            {
                case TraceEventType.Critical:
                    global::Lib.AppLog.Logger.Critical(_category, message, exception);
                    break;
                case TraceEventType.Error:
                    global::Lib.AppLog.Logger.Error(_category, message, exception);
                    break;
                case TraceEventType.Warning:
                    global::Lib.AppLog.Logger.Warning(_category, message, exception);
                    break;
                case TraceEventType.Information:
                    global::Lib.AppLog.Logger.Info(_category, message, exception);
                    break;
                default:
                    global::Lib.AppLog.Logger.Verbose(_category, message, exception);
                    break;
            }
        }

        public static void WriteLog(string format, params object[] args)
        {
            WriteLog(string.Format(format, args), TraceEventType.Information);
        }

        public static void Error(string message)
        {
            WriteLog(message, TraceEventType.Error);
        }
    }
}
