/*
 * Converts TimeCode values between hex-digit strings, 64-bit integers and a date-prefixed display
 * string, always through the byte array from TimeCode.ToByte and FromByte. The two integer
 * conversions mirror each other, reversing bytes on big-endian hosts so the integer reads the same
 * byte order everywhere.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics.Eventing;


namespace LorviVel
{
    public class TimeCodeService
    {

        /// <summary> Get a Timecode from a String of hex digits. </summary>
        public static TimeCode GetTimeCode(string tc64)
        {
            int len;
            byte[] bytes = HexEncoding.GetBytes(tc64, out len);
            TimeCode tc = new TimeCode();
            tc.FromByte(bytes);
            return tc;
        }

        public static ulong TimeCodeToUInt64(TimeCode tc)
        {
            byte[] bytes = tc.ToByte();
            // Reversing on big-endian hosts keeps the integer's byte layout little-endian, so a
            // TimeCode maps to the same ulong on any platform.
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            ulong result = BitConverter.ToUInt64(bytes, 0);
            return result;
        }

        public static TimeCode UInt64ToTimeCode(ulong value)
        {
            TimeCode tc = new TimeCode();
            // GetBytes yields eight bytes; the reversal undoes the one in TimeCodeToUInt64, so the
            // two conversions round-trip.
            byte[] bytes = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            tc.FromByte(bytes);
            return tc;
        }

        public static string GetTimeCodeStringTorbetor(TimeCode tc)
        {
            // Reconstruct the Date of the time code.
            DateTime dt = new DateTime(tc.Year, tc.Month, tc.Day);

            // Invariant culture keeps English month abbreviations, so month 10 becomes "Oct"
            // before uppercasing.
            string datePart = dt.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

            // Convert month to uppercase (eg OCT).
            datePart = datePart.ToUpper();

            // Trim removes padding around the TimeCode's own text before it is joined to the date
            // with one space.
            string t5 = string.Format("{0} {1}", datePart, tc.ToString().Trim());

            return t5;
        }

        public static string GetTimeCodeHexString(TimeCode tc)
        {
            string tch = HexEncoding.ToString(tc.ToByte());
            return tch;
        }

    }
}
