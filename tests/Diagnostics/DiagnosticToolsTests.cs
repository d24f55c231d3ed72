using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MulticastTester;
using MultiReviewDiagnosticTools.ViewModels;
using NUnit.Framework;

namespace Tests.Diagnostics
{
    /// <summary>
    /// The diagnostic tools' jobs through their view models, as the window runs them. Loopback only:
    /// multicast on 127.0.0.1, the SNMP agent on 127.0.0.1:161 (the port SnmpDevice uses).
    /// </summary>
    [TestFixture]
    public class DiagnosticToolsTests
    {
        private string _previousDirectory;
        private string _directory;

        [SetUp]
        public void SetUp()
        {
            // The view models read and write Categories.xml and MulticastReceiverLastSession.xml in the working directory.
            _previousDirectory = Environment.CurrentDirectory;
            _directory = Path.Combine(Path.GetTempPath(), "diagnostics-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_directory);
            Environment.CurrentDirectory = _directory;
        }

        [TearDown]
        public void TearDown()
        {
            Environment.CurrentDirectory = _previousDirectory;
            Directory.Delete(_directory, true);
        }

        [Test]
        public void ReceiverAddedByTheViewModelCountsPacketsFromSenderOnLoopback()
        {
            int port = freeUdpPort();
            var viewModel = new MulticastReceiverViewModel { LocalIp = "127.0.0.1", MulticastIp = "239.193.0.77", Port = port };
            var sender = new McSender("127.0.0.1", "239.193.0.77", port, 1, 64);
            sender.Init();
            try
            {
                viewModel.AddMulticastReceiver.Execute(null);
                sender.Start();
                var receiver = viewModel.Receivers.Single();
                Assert.IsTrue(receiver.IsReceiving);
                var deadline = DateTime.UtcNow.AddSeconds(5);
                while (receiver.NumberReceivedPacket < 2 && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(100);
                }
                Assert.GreaterOrEqual(receiver.NumberReceivedPacket, 2);

                viewModel.StopAllMulticastReceivers.Execute(null);
                Assert.IsFalse(receiver.IsReceiving);
            }
            finally
            {
                sender.Stop();
                viewModel.StopAllMulticastReceivers.Execute(null);
            }
        }

        [Test]
        public void LastSessionIsSavedOnAddAndLoadedBack()
        {
            var viewModel = new MulticastReceiverViewModel { LocalIp = "127.0.0.1", MulticastIp = "239.193.0.78", Port = freeUdpPort(), JoinMcGroup = false };
            viewModel.AddMulticastReceiver.Execute(null);
            var saved = viewModel.Receivers;

            viewModel.LoadLastSession.Execute(null);

            Assert.IsFalse(saved.Single().IsReceiving, "loading stops the running receivers");
            Assert.AreNotSame(saved, viewModel.Receivers);
            var loaded = viewModel.Receivers.Single();
            Assert.AreEqual(new[] { "127.0.0.1", "239.193.0.78", saved[0].Port.ToString(), "False" },
                new[] { loaded.LocalIp, loaded.MulticastIp, loaded.Port.ToString(), loaded.JoinGroup.ToString() });
            Assert.IsFalse(loaded.IsReceiving);
        }

        [Test]
        public void AddedDeviceReadsItsCategoryOidsFromTheAgent()
        {
            using (var agent = new SnmpAgent())
            {
                var viewModel = new MonitoringViewModel { DeviceIp = "127.0.0.1", Category = "Server" };
                viewModel.AddSnmpDevice.Execute(null);

                var device = viewModel.Devices.Single(o => o.Category == "Server").SnmpDevices.Single();
                Assert.AreEqual(7, device.Data.Count);
                foreach (var data in device.Data)
                {
                    Assert.AreEqual("agent " + data.Key.Value, data.Value);
                }
                Assert.AreEqual("public", agent.Community);
            }
        }

        [Test]
        public void DeviceWithoutAgentReportsEmptyValues()
        {
            var viewModel = new MonitoringViewModel { DeviceIp = "127.0.0.1", Category = "Switch" };
            viewModel.AddSnmpDevice.Execute(null);

            var device = viewModel.Devices.Single().SnmpDevices.Single();
            Assert.AreEqual(new[] { "", "" }, device.Data.Values.ToArray());
        }

        [Test]
        public void ServerAddedToTheSettingAfterTheStartAppearsAfterDiscover()
        {
            var previous = Environment.GetEnvironmentVariable("LINX_SERVERS");
            try
            {
                // serial,name,mtpcIp,gbeIp,machines: the MTPC address is the one monitored.
                Environment.SetEnvironmentVariable("LINX_SERVERS", "1001,XT1,127.0.0.1,127.0.0.11,2");
                var viewModel = new MonitoringViewModel();
                viewModel.DiscoverSnmpDevice.Execute(null);
                Environment.SetEnvironmentVariable("LINX_SERVERS", "1001,XT1,127.0.0.1,127.0.0.11,2;1002,XT2,127.0.0.2,127.0.0.12,2");

                viewModel.DiscoverSnmpDevice.Execute(null);

                var servers = viewModel.Devices.Single(o => o.Category == "Server").SnmpDevices;
                Assert.AreEqual(new[] { "127.0.0.1", "127.0.0.2" }, servers.Select(o => o.Ip.ToString()).ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("LINX_SERVERS", previous);
            }
        }

        private static int freeUdpPort()
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        /// <summary>
        /// An SNMPv1 agent on 127.0.0.1:161 answering each GET with "agent OID" (plus a NUL, as
        /// devices send) for every variable asked.
        /// </summary>
        private sealed class SnmpAgent : IDisposable
        {
            private readonly UdpClient _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 161));
            private readonly Thread _thread;

            public SnmpAgent()
            {
                _thread = new Thread(serve) { IsBackground = true };
                _thread.Start();
            }

            public string Community { get; private set; }

            private void serve()
            {
                try
                {
                    while (true)
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        var request = _udp.Receive(ref from);
                        var answer = respond(request);
                        _udp.Send(answer, answer.Length, from);
                    }
                }
                catch (Exception)
                {
                    // closed
                }
            }

            private byte[] respond(byte[] request)
            {
                int offset = 0;
                var message = read(request, ref offset);
                offset = 0;
                var version = read(message, ref offset);
                var community = read(message, ref offset);
                Community = Encoding.ASCII.GetString(community);
                var pdu = read(message, ref offset);
                offset = 0;
                var requestId = read(pdu, ref offset);
                read(pdu, ref offset);
                read(pdu, ref offset);
                var bindings = read(pdu, ref offset);
                var answers = new List<byte>();
                offset = 0;
                while (offset < bindings.Length)
                {
                    int inner = 0;
                    var oid = read(read(bindings, ref offset), ref inner);
                    var text = Encoding.ASCII.GetBytes("agent " + oidText(oid) + "\0");
                    answers.AddRange(tlv(0x30, tlv(0x06, oid).Concat(tlv(0x04, text)).ToArray()));
                }
                var body = tlv(0x02, requestId).Concat(tlv(0x02, new byte[] { 0 })).Concat(tlv(0x02, new byte[] { 0 }))
                    .Concat(tlv(0x30, answers.ToArray())).ToArray();
                return tlv(0x30, tlv(0x02, version).Concat(tlv(0x04, community)).Concat(tlv(0xA2, body)).ToArray());
            }

            private static string oidText(byte[] contents)
            {
                var arcs = new List<uint> { (uint)(contents[0] / 40), (uint)(contents[0] % 40) };
                uint value = 0;
                foreach (var b in contents.Skip(1))
                {
                    value = (value << 7) | (uint)(b & 0x7F);
                    if ((b & 0x80) == 0)
                    {
                        arcs.Add(value);
                        value = 0;
                    }
                }
                return string.Join(".", arcs);
            }

            private static byte[] read(byte[] buffer, ref int offset)
            {
                offset++;
                int length = buffer[offset++];
                if ((length & 0x80) != 0)
                {
                    int count = length & 0x7F;
                    length = 0;
                    for (int i = 0; i < count; i++)
                    {
                        length = (length << 8) | buffer[offset++];
                    }
                }
                var contents = buffer.Skip(offset).Take(length).ToArray();
                offset += length;
                return contents;
            }

            private static byte[] tlv(byte tag, byte[] contents)
            {
                var length = contents.Length < 0x80
                    ? new[] { (byte)contents.Length }
                    : new byte[] { 0x82, (byte)(contents.Length >> 8), (byte)contents.Length };
                return new[] { tag }.Concat(length).Concat(contents).ToArray();
            }

            public void Dispose()
            {
                _udp.Close();
                _thread.Join(1000);
            }
        }
    }
}
