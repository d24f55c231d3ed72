/*
 * Implements IMultireviewLogger for tests by writing entries to the console. Each log call prints
 * a round-trip ("O") timestamp, the event type and the text, joined by colons; the form that takes
 * an exception type prints it as a fourth field. The directory and path properties throw
 * NotImplementedException when read. The version, diagnostic and header methods do nothing, and
 * ComputeHeader returns an empty string.
 */
using System;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper.Log;

namespace MultiCameraReview.UnitTest.Infrastructure
{
    public class UnitTestLogger : IMultireviewLogger
    {
        #region Implement IMultireviewLogger
        public string ErrorKeyFramePath
        {
            // Any code that reads these paths while a test runs will get this exception.
            get { throw new NotImplementedException(); }
        }

        public string LogsDir
        {
            get { throw new NotImplementedException(); }
        }

        public string LALLogsDir
        {
            get { throw new NotImplementedException(); }
        }

        public object DumpCacheDir
        {
            get { throw new NotImplementedException(); }
        }

        public void Initialize()
        {
            Console.WriteLine("UnitTestLogger initialized");
        }

        public void AppendLine()
        {
            // WriteLine adds its own line break after NewLine, so this prints two line breaks: an
            // empty line, then the break that ends it.
            Console.WriteLine(System.Environment.NewLine);
        }

        public void Write(System.Diagnostics.TraceEventType logType, string strLog)
        {
            // The TraceEventType value is printed by its enum name, for example Warning.
            Console.WriteLine("{0}:{1}:{2}", DateTime.Now.ToString("O"), logType, strLog);
        }

        public void Write(System.Diagnostics.TraceEventType logType, string strLog, Exception ex)
        {
            // ex must not be null, because its Message and StackTrace are read next; each of them
            // goes on its own line.
            Console.WriteLine("{0}:{1}:{2}", DateTime.Now.ToString("O"), logType, strLog);
            Console.WriteLine(ex.Message);
            Console.WriteLine(ex.StackTrace);
        }

        public void Write(System.Diagnostics.TraceEventType logType, string formatString, params object[] param)
        {
            // string.Format throws FormatException if formatString refers to more arguments than
            // param holds.
            Console.WriteLine("{0}:{1}:{2}", DateTime.Now.ToString("O"), logType, string.Format(formatString, param));
        }

        public void CriticalLogInfo(string logInfo)
        {
            // Written at Information level, not Critical, unlike the overload that also takes an
            // exception type.
            Console.WriteLine("{0}:{1}:{2}", DateTime.Now.ToString("O"), System.Diagnostics.TraceEventType.Information, logInfo);
        }

        public void CriticalLogInfo(ExceptionType exceptionType, string formatString, params object[] param)
        {
            Console.WriteLine("{0}:{1}:{2}:{3}", DateTime.Now.ToString("O"), System.Diagnostics.TraceEventType.Critical, exceptionType, string.Format(formatString, param));
        }

        public void VersionLogInfo(string value)
        {
        }

        public void DiagnosticLogInfo(string logInfo)
        {
        }

        public void WriteApplicationHeader(string headerFormat, int lenght, char padChar, params object[] @params)
        {
        }

        public void WriteHeader(string headerFormat, int lenght, char padChar, params object[] @params)
        {
        }

        public string ComputeHeader(string headerFormat, int lenght, char padChar, params object[] @params)
        {
            return string.Empty;
        }
        #endregion
    }
}
