// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): the other value types of an
// answer (INTEGER, NULL, IpAddress, Counter32, Gauge32, TimeTicks, Counter64), kept as tag and contents.
using System;
using System.Linq;
using System.Net;

namespace Lextm.SharpSnmpLib
{
    internal sealed class SnmpValue : ISnmpData
    {
        private readonly byte _tag;
        private readonly byte[] _contents;

        public SnmpValue(byte tag, byte[] contents)
        {
            _tag = tag;
            _contents = contents;
        }

        public byte[] ToBytes()
        {
            return Ber.Encode(_tag, _contents);
        }

        public override string ToString()
        {
            switch (_tag)
            {
                case Ber.IntegerTag:
                    return Ber.DecodeInteger(_contents).ToString();
                case Ber.NullTag:
                    return "Null";
                case Ber.IpAddressTag:
                    return new IPAddress(_contents).ToString();
                case Ber.Counter32Tag:
                case Ber.Gauge32Tag:
                case Ber.TimeTicksTag:
                case Ber.Counter64Tag:
                    // Unsigned: a leading zero byte may pad the value.
                    return _contents.Aggregate(0UL, (value, b) => (value << 8) | b).ToString();
                default:
                    return BitConverter.ToString(_contents).Replace("-", " ");
            }
        }
    }
}
