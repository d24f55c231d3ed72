// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): the OBJECT IDENTIFIER type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lextm.SharpSnmpLib
{
    public sealed class ObjectIdentifier : ISnmpData
    {
        private readonly uint[] _arcs;

        /// <summary>
        /// Dotted text such as "1.3.6.1.2.1.1.1.0"; a leading dot is allowed.
        /// </summary>
        public ObjectIdentifier(string text)
        {
            _arcs = text.Trim().TrimStart('.').Split('.').Select(uint.Parse).ToArray();
            if (_arcs.Length < 2)
                throw new ArgumentException("an object identifier has at least two arcs: " + text);
        }

        /// <summary>
        /// From the contents of a BER OBJECT IDENTIFIER: the first byte holds 40 * arc1 + arc2,
        /// the others base-128 arcs with the high bit set on all but their last byte.
        /// </summary>
        internal ObjectIdentifier(byte[] contents)
        {
            var arcs = new List<uint>();
            uint value = 0;
            foreach (var b in contents)
            {
                value = (value << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    if (arcs.Count == 0)
                    {
                        uint first = Math.Min(value / 40, 2);
                        arcs.Add(first);
                        arcs.Add(value - first * 40);
                    }
                    else
                    {
                        arcs.Add(value);
                    }
                    value = 0;
                }
            }
            _arcs = arcs.ToArray();
        }

        public byte[] ToBytes()
        {
            var contents = new List<byte>();
            contents.AddRange(base128(_arcs[0] * 40 + _arcs[1]));
            for (int i = 2; i < _arcs.Length; i++)
            {
                contents.AddRange(base128(_arcs[i]));
            }
            return Ber.Encode(Ber.ObjectIdentifierTag, contents.ToArray());
        }

        private static IEnumerable<byte> base128(uint value)
        {
            var bytes = new Stack<byte>();
            bytes.Push((byte)(value & 0x7F));
            while ((value >>= 7) != 0)
            {
                bytes.Push((byte)(0x80 | (value & 0x7F)));
            }
            return bytes;
        }

        public override string ToString()
        {
            return string.Join(".", _arcs);
        }
    }
}
