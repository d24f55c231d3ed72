using System;
using System.Net;

namespace MulticastTester
{
    /// <summary>
    /// The IPv4 header at the start of a packet read from a raw socket. The destination address
    /// sits in bytes 16 to 19; a buffer shorter than a header leaves it at IPAddress.None.
    /// </summary>
    public class IPHeader
    {
        public IPHeader(byte[] buffer, int received)
        {
            DestinationAddress = IPAddress.None;
            if (received >= 20 && buffer.Length >= 20)
            {
                DestinationAddress = new IPAddress(BitConverter.ToUInt32(buffer, 16));
            }
        }

        public IPAddress DestinationAddress { get; private set; }
    }
}
