using System.Threading;
using Automation;
using NUnit.Framework;

namespace Tests
{
    /// <summary>
    /// The one automation channel (tcp port 1847) of the test run: a second server in the same process
    /// cannot take the port, so the tests that call through the channel share this one.
    /// </summary>
    [SetUpFixture]
    public class AutomationChannel
    {
        public static Server Server;

        [OneTimeSetUp]
        public void Start()
        {
            Server = new Server();
            // A socket a run just before left on the port (TIME_WAIT, a minute under Linux) keeps the start
            // from taking it: retry each second, for at most 90 s.
            for (int i = 0; i < 90 && !Server.InterProcessCom; i++)
            {
                Thread.Sleep(1000);
                Server.InterProcessCom = Server.StartInterProcessCom();
            }
        }

        [OneTimeTearDown]
        public void Stop()
        {
            if (Server.InterProcessCom)
                Server.StopInterProcessCom();
        }
    }
}
