using System;
using System.Text;


namespace LorviVel
{
    /// <summary>
    /// Conversions between byte arrays and strings of hex digits (two digits per byte).
    /// </summary>
    public static class HexEncoding
    {
        /// <summary>
        /// Bytes from a string of hex digits; characters that are not hex digits are skipped and
        /// counted in discarded, and an odd last digit is dropped.
        /// </summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            StringBuilder digits = new StringBuilder();
            discarded = 0;
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c))
                    digits.Append(c);
                else
                    discarded++;
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            }
            return bytes;
        }

        public static string ToString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder();
            foreach (byte b in bytes)
            {
                hex.Append(b.ToString("X2"));
            }
            return hex.ToString();
        }
    }
}
