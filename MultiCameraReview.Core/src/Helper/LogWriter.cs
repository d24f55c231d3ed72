using System;
using System.Diagnostics;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper.Log;

namespace MultiCameraReview.Core.Helper
{
    /// <summary>
    /// Static front for the logger. Every call is dropped silently until Initialize has run, so
    /// messages written earlier in startup are lost instead of throwing.
    /// </summary>
    public static class LogWriter
    {
        /// <summary>
        /// Set true only while LoggerInstance is non-null; otherwise every call throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsInitialized { get; set; }
        public static IMultireviewLogger LoggerInstance { get; set; }

        /// <summary>
        /// The flag is set only after the logger's Initialize returns. If that throws, writes keep
        /// being dropped. A null argument throws NullReferenceException.
        /// </summary>
        public static void Initialize(IMultireviewLogger loggerInstance)
        {
            LoggerInstance = loggerInstance;
            LoggerInstance.Initialize();
            IsInitialized = true;
        }

        public static void AppendLine()
        {
            if (IsInitialized)
            {
                LoggerInstance.AppendLine();
            }
        }

        public static void Write(TraceEventType logType, string strLog)
        {
            if (IsInitialized)
            {
                LoggerInstance.Write(logType, strLog);
            }
        }

        public static void Write(TraceEventType logType, string strLog, Exception ex)
        {
            if (IsInitialized)
            {
                LoggerInstance.Write(logType, strLog, ex);
            }
        }

        /// <summary>
        /// A call whose single extra argument is an Exception binds to the Exception overload, not
        /// this params one.
        /// </summary>
        public static void Write(TraceEventType logType, string formatString, params object[] param)
        {
            if (IsInitialized)
            {
                LoggerInstance.Write(logType, formatString, param);
            }
        }

        public static void CriticalLogInfo(string logInfo)
        {
            if (IsInitialized)
            {
                LoggerInstance.CriticalLogInfo(logInfo);
            }
        }

        public static void CriticalLogInfo(ExceptionType exceptionType, string formatString, params object[] param)
        {
            if (IsInitialized)
            {
                LoggerInstance.CriticalLogInfo(exceptionType, formatString, param);
            }
        }

        public static void VersionLogInfo(string value)
        {
            if (IsInitialized)
            {
                LoggerInstance.VersionLogInfo(value);
            }
        }

        public static void DiagnosticLogInfo(string logInfo)
        {
            if (IsInitialized)
            {
                LoggerInstance.DiagnosticLogInfo(logInfo);
            }
        }

        public static void WriteApplicationHeader(string headerFormat, int lenght, char padChar, params object[] param)
        {
            if (IsInitialized)
            {
                LoggerInstance.WriteApplicationHeader(headerFormat, lenght, padChar, param);
            }
        }

        public static void WriteHeader(string headerFormat, int lenght, char padChar, params object[] param)
        {
            if (IsInitialized)
            {
                LoggerInstance.WriteHeader(headerFormat, lenght, padChar, param);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, before initialization.
        /// </summary>
        public static string ComputeHeader(string headerFormat, int lenght, char padChar, params object[] param)
        {
            if (!IsInitialized)
            {
                return string.Empty;
            }
            return LoggerInstance.ComputeHeader(headerFormat, lenght, padChar, param);
        }
    }
}
