using System;
using System.Threading;

namespace Lib.Base
{
    /// <summary>
    /// Base of an asynchronous request that waits for its reply within a timeout and may be
    /// cancelled; subclasses log the exceptions.
    /// </summary>
    public abstract class AsyncTaskBase<TResult>
    {
        protected AsyncTaskBase(CancellationToken? cancelToken, int timeOutMs)
        {
            CancelToken = cancelToken;
            TimeOutMs = timeOutMs;
        }

        public CancellationToken? CancelToken { get; private set; }

        public int TimeOutMs { get; private set; }

        protected virtual void LogException(Exception ex)
        {
        }
    }
}
