using System;

namespace Xviewer.Log
{
    /// <summary>
    /// The static form of the one logger, PlayerCommonLibs' Log.CLog.Log: CLog.Log.AddLog(...) as Xviewer writes it, and
    /// with an application kind first as TestPlayerDll writes it. Calls without a kind log as XVIEWER.
    /// </summary>
    public static class CLog
    {
        public static class Log
        {
            private const global::Log.CLog.APPLICATIONS Application = global::Log.CLog.APPLICATIONS.XVIEWER;

            public static void Initialize(string strFileDirectory)
            {
                global::Log.CLog.Log.Initialize(strFileDirectory);
            }

            public static void AddLog(string format, params object[] args)
            {
                global::Log.CLog.Log.AddLog(Application, format, args);
            }

            public static void AddLog(global::Log.CLog.APPLICATIONS type, string strLogMessage)
            {
                global::Log.CLog.Log.AddLog((int)type, strLogMessage);
            }

            public static void AddError(string format, params object[] args)
            {
                global::Log.CLog.Log.AddError((int)Application, args.Length == 0 ? format : string.Format(format, args));
            }

            public static void AddError(global::Log.CLog.APPLICATIONS type, string strLogMessage)
            {
                global::Log.CLog.Log.AddError((int)type, strLogMessage);
            }

            public static void AddException(Exception exception)
            {
                global::Log.CLog.Log.AddException((int)Application, exception);
            }

            public static void AddException(string strException)
            {
                global::Log.CLog.Log.AddException((int)Application, strException);
            }

            public static void AddException(int type, Exception exception)
            {
                global::Log.CLog.Log.AddException(type, exception);
            }

            public static void DoWriteLog()
            {
                global::Log.CLog.Log.DoWriteLog();
            }
        }
    }
}
