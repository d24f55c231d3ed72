using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Lib.AppLog
{
    /// <summary>
    /// Application file logger. Init sets the folder; each day gets its own file
    /// (yyyy-MM-dd.log, then yyyy-MM-dd_1.log and so on once a file passes the size limit).
    /// PlainText writes the bare text to &lt;category&gt;.log in the same folder.
    /// </summary>
    public static class Logger
    {
        private static readonly object SyncRoot = new object();
        private static string _logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
        private static long _maxFileSizeKb = 10000;

        public static string LogDir
        {
            get { return _logDir; }
        }

        /// <summary>
        /// Sets the log folder (created if missing) and the size in KB after which a new file is begun.
        /// </summary>
        public static void Init(string logDir, int maxFileSizeKb)
        {
            lock (SyncRoot)
            {
                _logDir = logDir;
                _maxFileSizeKb = maxFileSizeKb;
                Directory.CreateDirectory(_logDir);
            }
        }

        public static void Info(string category, string message, Exception ex = null)
        {
            Write("INFO ", category, message, ex);
        }

        public static void Warning(string category, string message, Exception ex = null)
        {
            Write("WARN ", category, message, ex);
        }

        public static void Error(string category, string message, Exception ex = null)
        {
            Write("ERROR", category, message, ex);
        }

        public static void Critical(string category, string message, Exception ex = null)
        {
            Write("FATAL", category, message, ex);
        }

        public static void Verbose(string category, string message, Exception ex = null)
        {
            Write("DEBUG", category, message, ex);
        }

        public static void PlainText(string category, string message)
        {
            Append(Path.Combine(_logDir, category + ".log"), message + Environment.NewLine);
        }

        private static void Write(string level, string category, string message, Exception ex)
        {
            var line = new StringBuilder();
            line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture))
                .Append(" [").Append(level).Append("] [").Append(category).Append("] ").Append(message);
            if (ex != null)
            {
                line.Append(Environment.NewLine).Append(ex);
            }
            line.Append(Environment.NewLine);
            Append(null, line.ToString());
        }

        private static void Append(string file, string text)
        {
            try
            {
                lock (SyncRoot)
                {
                    Directory.CreateDirectory(_logDir);
                    File.AppendAllText(file ?? CurrentFile(), text, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private static string CurrentFile()
        {
            var day = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            var file = Path.Combine(_logDir, day + ".log");
            for (var i = 1; File.Exists(file) && new FileInfo(file).Length >= _maxFileSizeKb * 1024; i++)
            {
                file = Path.Combine(_logDir, day + "_" + i + ".log");
            }
            return file;
        }
    }
}
