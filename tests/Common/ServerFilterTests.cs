using System.IO;
using System.Linq;
using MultiCameraReview.Common;
using NUnit.Framework;

namespace Tests.Common
{
    /// <summary>
    /// Config\IncludedServersIPs.txt limits the servers the program accepts to the MTPC addresses it
    /// lists (ServerManager.ReadIncludedServers; the program warns when it returns false).
    /// </summary>
    [TestFixture]
    public class ServerFilterTests
    {
        private const string IncludedServersFile = "Config\\IncludedServersIPs.txt";
        private readonly CommonTestFiles _files = new CommonTestFiles();

        [TearDown]
        public void TearDown()
        {
            _files.Restore();
            ServerManager.ReadIncludedServers();
        }

        [Test]
        public void ListedAddressesFormTheFilterAndCommentsAreSkipped()
        {
            File.WriteAllLines(_files.Keep(IncludedServersFile), new[]
            {
                "# MTPC addresses of the servers of this truck",
                "10.0.1.11",
                "  10.0.1.12   # second server",
                ""
            });

            Assert.IsTrue(ServerManager.ReadIncludedServers());
            CollectionAssert.AreEqual(new[] { "10.0.1.11", "10.0.1.12" }, ServerManager.IncludedServers.Select(ip => ip.ToString()));
        }

        [Test]
        public void ALineThatIsNoDottedAddressIsReportedAndTheOthersStay()
        {
            File.WriteAllLines(_files.Keep(IncludedServersFile), new[] { "10.0.1.11", "10.0.1", "server-2" });

            Assert.IsFalse(ServerManager.ReadIncludedServers());
            CollectionAssert.AreEqual(new[] { "10.0.1.11" }, ServerManager.IncludedServers.Select(ip => ip.ToString()));
        }

        [Test]
        public void WithoutTheFileNoServerIsFilteredOut()
        {
            File.Delete(_files.Keep(IncludedServersFile));

            Assert.IsTrue(ServerManager.ReadIncludedServers());
            Assert.IsNull(ServerManager.IncludedServers);
        }
    }
}
