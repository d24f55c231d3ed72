using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Lib.Base
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static int ToInt32(this string value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static uint ToUInt32(this string value)
        {
            return Convert.ToUInt32(value, CultureInfo.InvariantCulture);
        }

        public static bool IsMatch(this string value, string pattern)
        {
            return Regex.IsMatch(value, pattern);
        }

        /// <summary>
        /// True when the text is one or more digits 0-9.
        /// </summary>
        public static bool IsMatchNumeric(this string value)
        {
            return Regex.IsMatch(value, "^[0-9]+$");
        }

        /// <summary>
        /// Drops the '\0' padding at the end of a string decoded from a fixed-size buffer.
        /// </summary>
        public static string TrimEndZero(this string value)
        {
            return value.TrimEnd('\0');
        }

        /// <summary>
        /// The UTF-8 bytes of the text in a buffer of the given length, cut or padded with zeros.
        /// </summary>
        public static byte[] ToBytesUtf8(this string value, int length)
        {
            var bytes = new byte[length];
            var utf8 = Encoding.UTF8.GetBytes(value);
            Array.Copy(utf8, bytes, Math.Min(length, utf8.Length));
            return bytes;
        }
    }
}
