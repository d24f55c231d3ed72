using System;
using System.Threading;

namespace TORBETOR.IPDirector.Logic
{
    /// <summary>
    /// Access to third-party metadata files shared with other processes.
    /// </summary>
    public class LogicThirdPartyMetadata
    {
        /// <summary>
        /// Cross-process lock of one file: a named mutex whose name is made from the file path, so
        /// every process that locks the same path waits for the same mutex.
        /// </summary>
        public class CLocker : IDisposable
        {
            public enum MutexOwnershipPolicy
            {
                /// <summary> The mutex stays held until Unlock, however long that takes. </summary>
                LeaveIndefinitely
            }

            public enum CLockerErrorType
            {
                NoError,
                Timeout,
                NotOwner
            }

            private readonly Mutex mutex;
            private readonly int timeOutMs;
            private bool owned;

            public CLocker(string path, MutexOwnershipPolicy policy, int timeOutMs, string namePrefix)
            {
                this.timeOutMs = timeOutMs;
                mutex = new Mutex(false, namePrefix + "CLocker_" + path.ToUpperInvariant().Replace('\\', '_').Replace('/', '_').Replace(':', '_'));
            }

            public CLockerErrorType Lock()
            {
                try
                {
                    owned = mutex.WaitOne(timeOutMs);
                }
                catch (AbandonedMutexException)
                {
                    // The previous holder ended without unlocking: the mutex is now ours.
                    owned = true;
                }
                return owned ? CLockerErrorType.NoError : CLockerErrorType.Timeout;
            }

            /// <summary> Releases the mutex Lock took; a lock not taken cannot be released (NotOwner). </summary>
            public CLockerErrorType Unlock()
            {
                if (!owned)
                    return CLockerErrorType.NotOwner;
                mutex.ReleaseMutex();
                owned = false;
                return CLockerErrorType.NoError;
            }

            public void Dispose()
            {
                mutex.Close();
            }
        }
    }
}
