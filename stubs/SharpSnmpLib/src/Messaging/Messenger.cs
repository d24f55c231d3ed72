// STAND-IN for the SNMP library Lextm.SharpSnmpLib, which no registry here serves. Written from
// its caller (MultiReviewDiagnosticTools' SnmpDevice), with only the members it uses: Messenger.Get sends a real SNMP GET
// (BER-encoded message over UDP) to the agent and decodes the GetResponse it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Lextm.SharpSnmpLib.Messaging
{
    public static class Messenger
    {
        private static readonly Random _requestIds = new Random();

        /// <summary>
        /// Gets the values of variables from the agent at endpoint. An unreachable agent, no
        /// answer within timeout (ms) or an error status in the answer throw.
        /// </summary>
        public static IList<Variable> Get(VersionCode version, IPEndPoint endpoint, OctetString community,
            IList<Variable> variables, int timeout)
        {
            int requestId;
            lock (_requestIds)
            {
                requestId = _requestIds.Next(1, int.MaxValue);
            }

            byte[] request = Ber.Encode(Ber.SequenceTag, new[]
            {
                Ber.EncodeInteger((int)version),
                community.ToBytes(),
                Ber.Encode(Ber.GetRequestTag, new[]
                {
                    Ber.EncodeInteger(requestId),
                    Ber.EncodeInteger(0),
                    Ber.EncodeInteger(0),
                    Ber.Encode(Ber.SequenceTag, variables.Select(v =>
                        Ber.Encode(Ber.SequenceTag, new[] { v.Id.ToBytes(), v.Data.ToBytes() })))
                })
            });

            using (var socket = new Socket(endpoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                // Connected, so that an agent port nobody listens on is reported (ICMP) at once.
                socket.Connect(endpoint);
                socket.Send(request);

                DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
                var buffer = new byte[65535];
                while (true)
                {
                    int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0 || !socket.Poll(left * 1000, SelectMode.SelectRead))
                        throw new TimeoutException(string.Format("no SNMP answer from {0} within {1} ms", endpoint, timeout));

                    int count = socket.Receive(buffer);
                    var answer = new byte[count];
                    Array.Copy(buffer, answer, count);
                    IList<Variable> result;
                    // An answer to another request is skipped.
                    if (tryReadResponse(answer, requestId, out result))
                        return result;
                }
            }
        }

        private static bool tryReadResponse(byte[] answer, int requestId, out IList<Variable> result)
        {
            result = null;
            int offset = 0;
            byte[] message = Ber.Read(answer, ref offset, Ber.SequenceTag);
            offset = 0;
            Ber.Read(message, ref offset, Ber.IntegerTag);
            Ber.Read(message, ref offset, Ber.OctetStringTag);
            byte[] pdu = Ber.Read(message, ref offset, Ber.GetResponseTag);

            offset = 0;
            long id = Ber.DecodeInteger(Ber.Read(pdu, ref offset, Ber.IntegerTag));
            if (id != requestId)
                return false;
            long errorStatus = Ber.DecodeInteger(Ber.Read(pdu, ref offset, Ber.IntegerTag));
            long errorIndex = Ber.DecodeInteger(Ber.Read(pdu, ref offset, Ber.IntegerTag));
            if (errorStatus != 0)
                throw new InvalidDataException(string.Format("SNMP error status {0} at index {1}", errorStatus, errorIndex));

            byte[] bindings = Ber.Read(pdu, ref offset, Ber.SequenceTag);
            var variables = new List<Variable>();
            offset = 0;
            while (offset < bindings.Length)
            {
                byte[] binding = Ber.Read(bindings, ref offset, Ber.SequenceTag);
                int inner = 0;
                var oid = new ObjectIdentifier(Ber.Read(binding, ref inner, Ber.ObjectIdentifierTag));
                byte tag;
                byte[] contents = Ber.Read(binding, ref inner, out tag);
                variables.Add(new Variable(oid, Ber.DecodeData(tag, contents)));
            }
            result = variables;
            return true;
        }
    }
}
