using System.Net;
using System.Net.Sockets;

namespace MulticastTester
{
    /// <summary>
    /// Counts the UDP packets arriving on Port, after joining MulticastIp on the LocalIp interface
    /// when JoinGroup is set. The public settings are saved as XML, the socket is not.
    /// </summary>
    public class McReceiver : Receiver
    {
        public McReceiver(string localIp, string multicastIp, int port, bool joinGroup)
        {
            LocalIp = localIp;
            MulticastIp = multicastIp;
            Port = port;
            JoinGroup = joinGroup;
        }

        /// <summary>
        /// XmlSerializer needs this constructor.
        /// </summary>
        public McReceiver()
        {
            Port = 50500;
            JoinGroup = true;
        }

        public int Port { get; set; }

        public bool JoinGroup { get; set; }

        public void Start()
        {
            if (IsReceiving)
                return;

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Several receivers (and a sender) of this host may use the same port.
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _socket.Bind(new IPEndPoint(IPAddress.Any, Port));
            if (JoinGroup)
            {
                _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                    new MulticastOption(IPAddress.Parse(MulticastIp), IPAddress.Parse(LocalIp)));
            }
            _receivedBytes = new byte[65536];
            _socket.BeginReceive(_receivedBytes, 0, _receivedBytes.Length, SocketFlags.None, OnReceive, null);
            IsReceiving = true;
        }

        public void Stop()
        {
            if (!IsReceiving)
                return;

            // Closing ends the pending receive (see OnReceive).
            _socket.Close();
            IsReceiving = false;
        }
    }
}
