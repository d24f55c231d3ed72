using System;
using System.Threading;

namespace MultiCameraReview.Core.SinglnstanceWrapper
{
    /// <summary>
    /// Lets one MultiReview run at a time: the first start holds a named mutex for the life of the
    /// process and runs its start-up; a later start finds the mutex taken and runs the other callback.
    /// </summary>
    public static class SingleInstanceWrapper
    {
        private const string InstanceMutexName = "MultiCameraReview.SingleInstance";
        private static Mutex _instanceMutex;

        public static void InitializeAsFirstInstance(Action firstInstance, Action alreadyRunning)
        {
            bool isFirstInstance;
            var mutex = new Mutex(true, InstanceMutexName, out isFirstInstance);
            if (!isFirstInstance)
            {
                mutex.Dispose();
                alreadyRunning();
                return;
            }
            _instanceMutex = mutex;
            firstInstance();
        }
    }
}
