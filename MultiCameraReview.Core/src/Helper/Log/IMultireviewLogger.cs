/*
 * Logging contract that writes entries tagged with a TraceEventType severity, as a plain string, a
 * string with an Exception, or a format string with arguments. Dedicated methods handle critical,
 * version and diagnostic entries. The header members take a format, a width named lenght, and a
 * pad character.
 */
using System;
using System.Diagnostics;
using MultiCameraReview.Core.Core;

namespace MultiCameraReview.Core.Helper.Log
{
    public interface IMultireviewLogger
    {
        void Initialize();

        void AppendLine();

        void Write(TraceEventType logType, string strLog);

        void Write(TraceEventType logType, string strLog, Exception ex);

        void Write(TraceEventType logType, string formatString, params object[] param);

        void CriticalLogInfo(string logInfo);

        void CriticalLogInfo(ExceptionType exceptionType, string formatString, params object[] param);

        void VersionLogInfo(string value);

        void DiagnosticLogInfo(string logInfo);

        void WriteApplicationHeader(string headerFormat, int lenght, char padChar, params object[] @params);

        void WriteHeader(string headerFormat, int lenght, char padChar, params object[] @params);

        /// <summary>
        /// Takes the same arguments as the two header writers but returns the text as a string.
        /// </summary>
        string ComputeHeader(string headerFormat, int lenght, char padChar, params object[] @params);
    }
}
