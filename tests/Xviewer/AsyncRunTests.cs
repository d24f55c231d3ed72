using System;
using System.Threading;
using NUnit.Framework;
using Xviewer.ViewModels;

namespace Tests.Xviewer
{
    /// <summary>ViewModelsUtil.AsyncRun's named worker, on which the shuttle bar's fetches run.</summary>
    [TestFixture]
    public class AsyncRunTests
    {
        [Test]
        public void RequestMadeDuringAFailingRunStillRuns()
        {
            var started = new ManualResetEventSlim();
            var nextRan = new ManualResetEventSlim();
            try
            {
                ViewModelsUtil.AsyncRun("AsyncRunTests", (Action)delegate
                {
                    started.Set();
                    Thread.Sleep(300);
                    throw new InvalidOperationException("fetch failed");
                });
                Assert.IsTrue(started.Wait(2000));
                ViewModelsUtil.AsyncRun("AsyncRunTests", (Action)delegate { nextRan.Set(); });

                Assert.IsTrue(nextRan.Wait(2000), "the request made during the run was lost");
            }
            finally
            {
                ViewModelsUtil.AsyncRun("AsyncRunTests", null);
            }
        }
    }
}
