using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lib.FTPOperater;
using NUnit.Framework;

namespace Tests.Lib
{
    /// <summary>
    /// Operater.DownloadFile against an FTP server on 127.0.0.1 (python3-pyftpdlib, which .ci/run installs);
    /// user and password stand in the URL as in the server keyword paths.
    /// </summary>
    [TestFixture]
    public class FtpOperaterTests
    {
        [Test]
        public void DownloadFile_CopiesTheRemoteFile_AndReportsAMissingOne()
        {
            var root = Path.Combine(Path.GetTempPath(), "Tests.Lib.Ftp." + Guid.NewGuid().ToString("N"));
            var local = Path.Combine(root, "local.kwd");
            Directory.CreateDirectory(Path.Combine(root, "kwd"));
            File.WriteAllText(Path.Combine(root, "kwd", "GAME.kwd"), "GOAL\nFOUL\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d \"" + root + "\" -u FTP_USER -P FTP_PASSWORD")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            try
            {
                var url = "ftp://FTP_USER:FTP_PASSWORD@127.0.0.1:" + port + "/kwd/";
                string message;
                var deadline = DateTime.Now.AddSeconds(10);
                bool done;
                // The server needs a moment before it accepts connections.
                while (!(done = Operater.DownloadFile(url + "GAME.kwd", local, out message)) && DateTime.Now < deadline)
                {
                    Thread.Sleep(200);
                }

                Assert.IsTrue(done, message);
                Assert.AreEqual("GOAL\nFOUL\n", File.ReadAllText(local));
                Assert.IsFalse(Operater.DownloadFile(url + "NONE.kwd", local, out message));
                StringAssert.Contains("NONE.kwd", message);
            }
            finally
            {
                server.Kill();
                server.WaitForExit(5000);
                Directory.Delete(root, true);
            }
        }
    }
}
