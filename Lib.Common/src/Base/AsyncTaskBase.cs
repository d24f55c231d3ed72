using System;
using System.Threading;

namespace Lib.Base
{
    /// <summary>
    /// Base of an asynchronous request (a cancel token and a timeout); subclasses log the exceptions.
    /// </summary>
    public abstract class AsyncTaskBase<TResult>
    {
        protected AsyncTaskBase(CancellationToken? cancelToken, int timeOutMs)
        {
        }

        protected virtual void LogException(Exception ex)
        {
        }
    }
}
