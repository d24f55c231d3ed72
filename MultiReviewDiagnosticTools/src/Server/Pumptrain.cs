/*
 * Asks a server over FTP to start a live multicast stream. It logs in, switches to binary mode,
 * changes into the Seq directory, sends SITE DIRF 2 and finally sends SITE LIVE. Any command whose
 * reply is not a success throws FtpCommandException and skips the rest. The client is disposed
 * when the using block ends.
 */
using System;
using System.Net;
using FluentFTP;
using FluentFTP.Exceptions;

namespace MultiReviewDiagnosticTools.Server
{
    class Pumptrain
    {
        public const long _16n14 = 72057594037927936;
        public const long _16n12 = 281474976710656;
        public const long _16n10 = 1099511627776;
        public const long _16n08 = 4294967296;
        public const long SoucePort = 50501;

        public void StartLive(string server, string multicastAddr, long port)
        {
            // Only parts[0] to parts[3] are read, so the address is expected in IPv4 form; text
            // that is not an address makes Parse throw.
            byte[] parts = IPAddress.Parse(multicastAddr).GetAddressBytes();

            using (FtpClient client = new FtpClient())
            {
                // Connect
                client.Host = server;
                client.Credentials = new NetworkCredential("live", "<password>");
                client.Config.DataConnectionType = FtpDataConnectionType.PASV;
                client.Connect();

                // Configure connection to server
                FtpReply reply;
                if (!(reply = client.Execute("TYPE I")).Success)
                    throw new FtpCommandException(reply);

                if (!(reply = client.Execute("CWD Seq")).Success)
                    throw new FtpCommandException(reply);

                if (!(reply = client.Execute("SITE DIRF 2")).Success)
                    throw new FtpCommandException(reply);

                // Send request
                UInt64 elementOffset = 0;
                // Each address byte is scaled by its own power of 16 (16^14 down to 16^8), placing
                // the four bytes in bits 56–63, 48–55, 40–47 and 32–39. The low 32 bits hold the
                // masked sum of the constant and the port. For example, port 50512 gives
                // 3309684048, which is below 2^32, so the mask leaves it unchanged.
                Int64 multicastAddress = parts[0] * _16n14 + parts[1] * _16n12 + parts[2] * _16n10 + parts[3] * _16n08 + ((3309633536 + port) & 0xffffffff);
                // Packs the timeout into the upper 32 bits and the beacon id into the lower 32.
                // With the defaults this is 30000 × 2^32 + 120.
                Int64 keepLiveTimeOut = KeepLiveTimeOut * _16n08 + MultiCastBeaconId;
                string command = string.Format("SITE LIVE 2,{0},{1},{2},0",
                    elementOffset, multicastAddress, keepLiveTimeOut);

                if (!(reply = client.Execute(command)).Success)
                    throw new FtpCommandException(reply);
            }
        }

        /// <summary>
        /// Both values are read when StartLive builds the command, so they must be set before
        /// calling it.
        /// </summary>
        public long KeepLiveTimeOut { get => _keepLiveTimeOut; set => _keepLiveTimeOut = value; }
        public long MultiCastBeaconId { get => _multiCastBeaconId; set => _multiCastBeaconId = value; }

        long _keepLiveTimeOut = 30000;
        long _multiCastBeaconId = 120;

    }
}
