using System;
using System.Threading;
using Automation;
using NUnit.Framework;

namespace Tests.Automation
{
    [TestFixture]
    public class AutomationChannelTests
    {
        [Test]
        public void CallThroughRemotingChannelReachesHostDelegate()
        {
            Assert.IsTrue(AutomationChannel.Server.InterProcessCom);
            RemoteObject._LoadFile = path => "loaded " + path;
            var remote = (RemoteObject)Activator.GetObject(typeof(RemoteObject), "tcp://localhost:1847/RemoteObject");
            Assert.IsTrue(System.Runtime.Remoting.RemotingServices.IsTransparentProxy(remote));
            string answer = null;
            // The call leaves from a thread without the test runner's call context, as a client process would.
            Thread caller;
            using (ExecutionContext.SuppressFlow())
            {
                caller = new Thread(() => answer = remote.LoadFile("/media/a.mxf"));
                caller.Start();
            }
            caller.Join();
            Assert.AreEqual("loaded /media/a.mxf", answer);
        }
    }
}
