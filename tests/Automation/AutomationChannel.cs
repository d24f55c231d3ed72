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
        }

        [OneTimeTearDown]
        public void Stop()
        {
            if (Server.InterProcessCom)
                Server.StopInterProcessCom();
        }
    }
}
