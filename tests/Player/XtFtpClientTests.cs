using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NUnit.Framework;
using PlayerCommonLibs;

namespace Tests.Player
{
    /// <summary>
    /// XtFtpClient (PlayerCommonLibs): the clip and train listing of an XT folder over FTP (through the AlexPilotti.FTPS
    /// stand-in), against an FTP server on 127.0.0.1 (Debian's python3-pyftpdlib, which .ci/run installs).
    /// </summary>
    [TestFixture]
    public class XtFtpClientTests
    {
        [Test]
        public void ListingKeepsOnlyClipsAndTrains()
        {
            string root = Path.Combine(Path.GetTempPath(), "xtftp-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(root, "media"));
            foreach (string name in new[] { "000A00.CLP", "TRAIN01.TRN", "notes.txt" })
                File.WriteAllText(Path.Combine(root, "media", name), name);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d \"" + root + "\" -u xt -P secret")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            try
            {
                WaitForPort(port);
                List<XtFtpClient.XtMediaDesc> list = new XtFtpClient().GetClipsAndTrainList("ftp://xt:secret@127.0.0.1:" + port + "/media", 2);

                CollectionAssert.AreEquivalent(new[] { "000A00.CLP", "TRAIN01.TRN" }, list.Select(m => m._filename));
            }
            finally
            {
                server.Kill();
                server.WaitForExit(5000);
                Directory.Delete(root, true);
            }
        }

        private static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Assert.Fail("the FTP server did not start on port " + port);
        }
    }
}
