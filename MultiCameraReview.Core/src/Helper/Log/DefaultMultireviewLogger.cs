/*
 * Logging implementation that sends each message two ways: to DTMessageSender with a level tag,
 * and to Logger under a method chosen by level. Initialize sets up Logger's folder and old-file
 * cleanup and empties the folder for incorrect key frames. The Write overloads funnel into
 * Write(TraceEventType, string); the exception and format overloads only build the text. Separate
 * methods write critical, version, diagnostic and banner-style header entries.
 */
using Lib.AppLog;
using Lib.Common.Helper;
using MultiCameraReview.Common;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Extentions;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace MultiCameraReview.Core.Helper.Log
{
    public class DefaultMultireviewLogger: IMultireviewLogger
    {
        /// <summary>
        /// The log folder: setting MultiReviewLogsDir (appSettings, else environment variable), else C:\TORBETORLogs\MultiReview.
        /// </summary>
        private static readonly string LogsDir = ConfigurationManager.AppSettings["MultiReviewLogsDir"]
            ?? Environment.GetEnvironmentVariable("MultiReviewLogsDir") ?? @"C:\TORBETORLogs\MultiReview";

        /// <summary>
        /// The path ends with a directory separator, which makes RePreparePathDirctory in
        /// InitializeDir empty and recreate this folder rather than only its parent.
        /// </summary>
        public static string ErrorKeyFramePath = Path.Combine(LogsDir, "InCorretKeyFrame") + Path.DirectorySeparatorChar;
        public const string LalLogsDir = @"C:\TORBETORLogs\MultiReview";

        public void Initialize()
        {
            InitializeDir();
        }

        public void AppendLine()
        {
            // Goes through WriteLine, so the entry is just "\r\n" at Information level.
            WriteLine(TraceEventType.Information, string.Empty);
        }
        
        /// <summary>
        /// 将指定的字符串作为行写入 LogEntry
        /// </summary>
        /// <param name="logType">日志类型<see cref="TraceEventType"/></param>
        /// <param name="strLog">日志内容 </param>
        public void Write(TraceEventType logType, string strLog)
        {
            // The sender gets the text before Logger does, with its own level tag; Verbose,
            // Information and any other level go to Logger.Info.
            DtMessageSenderSendLogInfo(logType, strLog);
            switch (logType)
            {
                case TraceEventType.Error:
                    Logger.Error("MultiReview", strLog);
                    break;
                case TraceEventType.Critical:
                    Logger.Critical("MultiReview", strLog);
                    break;
                case TraceEventType.Warning:
                    Logger.Warning("MultiReview", strLog);
                    break;
                default:
                    Logger.Info("MultiReview", strLog);
                    break;
            }
        }

        public void Write(TraceEventType logType, string strLog, Exception ex)
        {
            // Both strLog and the exception text are format arguments here, so braces in them
            // cannot break the formatting; a null ex throws.
            Write(logType,"{0}=>{1}",strLog,ex.ToString());
        }

        /// <summary>
        /// 将指定的格式化字符串作为行写入 LogEntry
        /// </summary>
        /// <param name="formatString">复合格式字符串</param>
        /// <param name="param">格式化对象</param>
        /// <param name="logType">日志类型<see cref="TraceEventType"/></param>
        public void Write(TraceEventType logType, string formatString, params object[] param)
        {
            if (param == null)
            {
                // Only a null array is refused; string.Format still throws FormatException if
                // formatString refers to more arguments than are given or has unmatched braces.
                throw new ArgumentNullException("param");
            }
            Write(logType, string.Format(formatString, param));
        }

        /// <summary>
        /// 将应用程序运行时严重异常日志信息单独保存
        /// </summary>
        /// <param name="logInfo">日志信息</param>
        public void CriticalLogInfo(string logInfo)
        {
            LogWriter.Write(System.Diagnostics.TraceEventType.Information, "MultiView.Critical", logInfo);
        }

        /// <summary>
        /// 将异常信息格式化后，将应用程序运行时严重异常日志信息单独保存
        /// </summary>
        /// <param name="exceptionType"><see cref="ExceptionType"/></param>
        /// <param name="formatString">复合格式字符串</param>
        /// <param name="param">格式化对象</param>
        public void CriticalLogInfo(ExceptionType exceptionType, string formatString, params object[] param)
        {
            // Any failure, such as an enum value with no attribute or a bad format, is swallowed
            // and nothing is logged.
            try
            {
                // Each case builds one format string from the type name, formatString and the
                // Message of the ExpceptionHandlerResultAttribute on the enum value, so braces in
                // that Message also act as format items. Levels: FirstChance Warning, AppDomain
                // Critical, Task Verbose, Dispatcher Error, Normal Info; other values write
                // nothing.
                switch (exceptionType)
                {
                    case ExceptionType.FirstChance:
                        Logger.Warning("MultiView.Critical", string.Format(exceptionType + "->" + formatString +
                                                                                    "\r\n-->" + exceptionType.GetCustormAttribute<ExpceptionHandlerResultAttribute>().Message, param));
                        break;
                    case ExceptionType.AppDomain:
                        Logger.Critical("MultiView.Critical", string.Format(exceptionType + "->" + formatString +
                                                                                    "\r\n-->" + exceptionType.GetCustormAttribute<ExpceptionHandlerResultAttribute>().Message, param));
                        break;
                    case ExceptionType.Task:
                        Logger.Verbose("MultiView.Critical", string.Format(exceptionType + "->" + formatString +
                                                                                    "\r\n-->" + exceptionType.GetCustormAttribute<ExpceptionHandlerResultAttribute>().Message, param));
                        break;
                    case ExceptionType.Dispatcher:
                        // For Dispatcher with formatString "x {0}" and param "y", the entry reads
                        // "Dispatcher->x y", a line break, then "-->" and the Message.
                        Logger.Error("MultiView.Critical", string.Format(exceptionType + "->" + formatString +
                                                                                    "\r\n-->" + exceptionType.GetCustormAttribute<ExpceptionHandlerResultAttribute>().Message, param));
                        break;
                    case ExceptionType.Normal:
                        Logger.Info("MultiView.Critical", string.Format(exceptionType + "->" + formatString +
                                                                                    "\r\n-->" + exceptionType.GetCustormAttribute<ExpceptionHandlerResultAttribute>().Message, param));
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 保存应用程序版本日志信息
        /// </summary>
        /// <param name="value">日志信息</param>
        public void VersionLogInfo(string value)
        {
            // Version and diagnostic entries use PlainText under their own categories, without the
            // level tag or the sender.
            Logger.PlainText("Version", value);
        }

        /// <summary>
        /// 保存诊断日志信息
        /// </summary>
        /// <param name="logInfo">日志信息</param>
        public void DiagnosticLogInfo(string logInfo)
        {
            Logger.PlainText("SystemInfo", logInfo);
        }
        

        /// <summary>
        /// 写入日志文本头
        /// </summary>
        /// <param name="headerFormat">格式</param>
        /// <param name="lenght">头文件的长度</param>
        /// <param name="padChar">左右侧填充字符</param>
        /// <param name="params">参数</param>
        public void WriteApplicationHeader(string headerFormat, int lenght, char padChar, params object[] @params)
        {
            // The rule lines are exactly lenght characters and are never widened, so a long header
            // can be wider than its rules.
            Logger.Info("MultiReview", "".PadLeft(lenght, padChar));
            WriteHeader(headerFormat, lenght, padChar, @params);
            Logger.Info("MultiReview", "".PadLeft(lenght, padChar));
        }

        public void WriteHeader(string headerFormat, int lenght, char padChar, params object[] @params)
        {
            string headerMessage = ComputeHeader(headerFormat, lenght, padChar, @params);
            Logger.Info("MultiReview", headerMessage);
        }

        public string ComputeHeader(string headerFormat, int lenght, char padChar, params object[] @params)
        {
            string content = string.Format(headerFormat, @params);
            if (content.Length > lenght)
            {
                // A header longer than lenght doubles the width once; if the header is longer
                // still, both pads are shorter than the text and it comes back unpadded.
                lenght = lenght * 2;
            }
            // Centers the content: with "Start", lenght 20 and '*', PadLeft to (20+5)/2 = 12 puts
            // seven stars before Start, and PadRight to 20 adds eight after it.
            return content.PadLeft((lenght + content.Length) / 2, padChar).PadRight(lenght, padChar);
        }

        /// <summary>
        /// 将指定的字符串作为行 写入 LogEntry
        /// </summary>
        /// <param name="logType">级别</param>
        /// <param name="strLog">写入内容</param>
        private void WriteLine(TraceEventType logType, string strLog)
        {
            Write(logType,string.Format("{0}\r\n",strLog));
        }
        
        private void DtMessageSenderSendLogInfo(TraceEventType logType, string strLog)
        {
            switch (logType)
            {
                case TraceEventType.Error:
                    // Every tag is seven characters, with [WARN ] and [INFO ] carrying a space, so
                    // messages line up.
                    strLog = "[ERROR]" + strLog;
                    break;
                case TraceEventType.Critical:
                    strLog = "[FATAL]" + strLog;
                    break;
                case TraceEventType.Warning:
                    strLog = "[WARN ]" + strLog;
                    break;
                case TraceEventType.Verbose:
                case TraceEventType.Information:
                default:
                    strLog = "[INFO ]" + strLog;
                    break;
            }
            // Every message is sent as main-application log info; DT_SendLogInfo takes the struct
            // by reference.
            var logInfo = new DT_LOGINFO_MESSAGE
            {
                logType = DT_LOG_TYPE.DT_LOG_TYPE_MAINAPP,
                log = strLog
            };
            DTMessageSender.DT_SendLogInfo(ref logInfo);
        }

        
        private void InitializeDir()
        {
            // Logger is initialised with the folder before old log files are cleaned up and the
            // error key frame folder is reset.
            Logger.Init(LogsDir,10000);
            LoggerManager.DeleteLogFileForNumber(10,60000L);
            ErrorKeyFramePath.RePreparePathDirctory();
        }
    }
}
