// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): the OCTET STRING type.
using System.Text;

namespace Lextm.SharpSnmpLib
{
    public sealed class OctetString : ISnmpData
    {
        private readonly byte[] _raw;

        public OctetString(string content)
        {
            _raw = Encoding.UTF8.GetBytes(content);
        }

        internal OctetString(byte[] raw)
        {
            _raw = raw;
        }

        public byte[] ToBytes()
        {
            return Ber.Encode(Ber.OctetStringTag, _raw);
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(_raw);
        }
    }
}
