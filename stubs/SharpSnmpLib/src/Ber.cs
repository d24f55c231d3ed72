// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): BER encoding and decoding of
// the tag-length-value items that SNMP messages are made of.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lextm.SharpSnmpLib
{
    internal static class Ber
    {
        public const byte IntegerTag = 0x02;
        public const byte OctetStringTag = 0x04;
        public const byte NullTag = 0x05;
        public const byte ObjectIdentifierTag = 0x06;
        public const byte SequenceTag = 0x30;
        public const byte IpAddressTag = 0x40;
        public const byte Counter32Tag = 0x41;
        public const byte Gauge32Tag = 0x42;
        public const byte TimeTicksTag = 0x43;
        public const byte Counter64Tag = 0x46;
        public const byte GetRequestTag = 0xA0;
        public const byte GetResponseTag = 0xA2;

        public static byte[] Encode(byte tag, byte[] contents)
        {
            var item = new List<byte> { tag };
            int length = contents.Length;
            if (length < 0x80)
            {
                item.Add((byte)length);
            }
            else
            {
                var lengthBytes = BitConverter.GetBytes(length).Reverse().SkipWhile(b => b == 0).ToArray();
                item.Add((byte)(0x80 | lengthBytes.Length));
                item.AddRange(lengthBytes);
            }
            item.AddRange(contents);
            return item.ToArray();
        }

        public static byte[] Encode(byte tag, IEnumerable<byte[]> items)
        {
            return Encode(tag, items.SelectMany(i => i).ToArray());
        }

        /// <summary>
        /// Two's complement, big-endian, in the fewest bytes.
        /// </summary>
        public static byte[] EncodeInteger(long value)
        {
            var bytes = BitConverter.GetBytes(value).Reverse().ToList();
            while (bytes.Count > 1 &&
                   ((bytes[0] == 0x00 && (bytes[1] & 0x80) == 0) || (bytes[0] == 0xFF && (bytes[1] & 0x80) != 0)))
            {
                bytes.RemoveAt(0);
            }
            return Encode(IntegerTag, bytes.ToArray());
        }

        public static long DecodeInteger(byte[] contents)
        {
            long value = contents.Length > 0 && (contents[0] & 0x80) != 0 ? -1 : 0;
            foreach (var b in contents)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        /// <summary>
        /// Reads one item at offset, which moves past it.
        /// </summary>
        public static byte[] Read(byte[] buffer, ref int offset, out byte tag)
        {
            if (offset + 2 > buffer.Length)
                throw new InvalidDataException("truncated BER item");
            tag = buffer[offset++];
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
            if (length < 0 || offset + length > buffer.Length)
                throw new InvalidDataException("truncated BER item");
            var contents = new byte[length];
            Array.Copy(buffer, offset, contents, 0, length);
            offset += length;
            return contents;
        }

        public static byte[] Read(byte[] buffer, ref int offset, byte expectedTag)
        {
            byte tag;
            var contents = Read(buffer, ref offset, out tag);
            if (tag != expectedTag)
                throw new InvalidDataException(string.Format("BER tag 0x{0:X2} where 0x{1:X2} was expected", tag, expectedTag));
            return contents;
        }

        public static ISnmpData DecodeData(byte tag, byte[] contents)
        {
            switch (tag)
            {
                case OctetStringTag:
                    return new OctetString(contents);
                case ObjectIdentifierTag:
                    return new ObjectIdentifier(contents);
                default:
                    return new SnmpValue(tag, contents);
            }
        }
    }
}
