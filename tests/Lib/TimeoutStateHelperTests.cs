using System.Threading;
using Lib.Common.Helper;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class TimeoutStateHelperTests
    {
        [Test]
        public void Silence_RaisesDisconnect_ThenData_RaisesConnect()
        {
            var disconnected = new ManualResetEventSlim();
            var connected = new ManualResetEventSlim();
            var helper = new TimeoutStateHelper(100);
            helper.Disconnect += (s, e) => disconnected.Set();
            helper.Connect += (s, e) => connected.Set();

            helper.Start();

            Assert.IsTrue(disconnected.Wait(5000), "no Disconnect after 2 s of silence");
            Assert.IsTrue(helper.IsTimeout);
            Assert.IsFalse(connected.IsSet);

            helper.CalcTime();

            Assert.IsTrue(connected.Wait(5000), "no Connect after data");
            Assert.IsFalse(helper.IsTimeout);
        }

        [Test]
        public void DataOnOneHelper_DoesNotKeepAnotherConnected()
        {
            var busy = new TimeoutStateHelper(100);
            var silent = new TimeoutStateHelper(100);
            var disconnected = new ManualResetEventSlim();
            silent.Disconnect += (s, e) => disconnected.Set();
            busy.Start();
            silent.Start();

            for (int i = 0; i < 40 && !disconnected.IsSet; i++)
            {
                busy.CalcTime();
                Thread.Sleep(100);
            }

            Assert.IsTrue(disconnected.IsSet, "the silent helper never raised Disconnect");
            Assert.IsFalse(busy.IsTimeout);
        }
    }
}
