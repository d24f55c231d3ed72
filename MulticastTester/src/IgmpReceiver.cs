using System.Net.Sockets;

namespace MulticastTester
{
    /// <summary>
    /// Counts the IGMP general queries (sent to all hosts, 224.0.0.1) that reach this host, which
    /// shows whether a querier is active on the network. Needs a raw socket, so administrator rights.
    /// </summary>
    public class IgmpReceiver : Receiver
    {
        public const string AllHostsGroup = "224.0.0.1";

        public IgmpReceiver(string localIp)
        {
            LocalIp = localIp;
            MulticastIp = AllHostsGroup;
        }

        public void Start()
        {
            if (IsReceiving)
                return;

            // A raw IGMP socket gets every IGMP packet with its IP header; OnReceive keeps those
            // addressed to MulticastIp.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Igmp);
            _receivedBytes = new byte[65536];
            _socket.BeginReceive(_receivedBytes, 0, _receivedBytes.Length, SocketFlags.None, OnReceive, null);
            IsReceiving = true;
        }
    }
}
