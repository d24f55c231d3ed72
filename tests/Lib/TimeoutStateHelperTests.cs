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
    }
}
