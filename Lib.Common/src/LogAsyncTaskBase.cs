/*
 * Adds logging to the async task base: exceptions passed to the overridden LogException go to the
 * error log, and subclasses call LogReceive to write info lines tagged with their runtime type
 * name.
 */
using System.Threading;
using Lib.AppLog;
using Lib.Base;

namespace Lib.Common
{
    public abstract class LogAsyncTaskBase<TResult> : AsyncTaskBase<TResult>
    {
        protected LogAsyncTaskBase(CancellationToken? cancelToken, int timeOutMs = 4000)
            : base(cancelToken, timeOutMs)
        {
        }

        protected override void LogException(System.Exception ex)
        {
            Logger.Error("LogAsyncTaskBase", GetType().Name, ex);
        }

        protected void LogReceive(string msg, System.Exception ex = null)
        {
            Logger.Info("LogAsyncTaskBase", $"[{GetType().Name}] {msg}", ex);
        }
    }
}
