/*
 * Defines byte-sized enums for timecode sources, timecode types and video standards, a CConvert
 * helper and a TcConverters parser. CConvert turns integers into little-endian byte arrays and
 * back, writes and reads strings as fixed-size or length-prefixed UTF-16 buffers, and reads a
 * creation time out of an eight-character identifier. The static constructor fills the digit table
 * and then creates the shared Converter instance. TcConverters normalises an "HH:MM:SS:FF" string,
 * splits off the frames and hands the rest to TimeCode, which packs it into a UInt64.
 */
using CTorbetorUtil;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

[Serializable]
public class CIPRemoteConstants
{
    /// <summary>
    /// Byte-backed, like most enums here, so each value fits in a single byte.
    /// </summary>
    public enum TC_PRIMARY : byte
    {
        TOD = 0,
        USR = 1
    }

    /// <summary>
    /// Several names share a value: TC_TYPE_ANAL_LTC and TYPE_LEGACY are both 2, TC_TYPE_HANC_VITC
    /// and TC_USER are both 0, so a value cast to this enum cannot tell those aliases apart.
    /// </summary>
    public enum TC_TYPE : byte
    {
        TC_TYPE_ANAL_LTC = 2,
        TYPE_LEGACY = 2,
        TC_TYPE_HANC_LTC = 1,
        TC_TYPE_HANC_VITC = 0,
        // Name Xviewer's go-to-timecode uses for the user timecode.
        TC_USER = 0
    }

    /// <summary>
    /// Each standard has two names with the same value (1, 2 or 4).
    /// </summary>
    public enum LSM_Video : byte
    {
        Std_Pal = 1,
        Std_Ntsc = 2,
        Std_Ntsc_Drop = 4,
        LSM_VIDEO_SYSTEM_PAL_25 = 1,
        LSM_VIDEO_SYSTEM_NTSC = 2,
        LSM_VIDEO_SYSTEM_NTSC2997 = 4
    }

    /// <summary>
    /// Every member is a separate bit from 1 to 32, and the first three match the LSM_Video values.
    /// </summary>
    public enum LsmClipVideoFormatStatus : byte
    {
        Std_Pal = 1,
        Std_Ntsc = 2,
        Std_Ntsc_Drop = 4,
        Std_SD = 8,
        Std_HD_720 = 16,
        Std_HD_1080 = 32
    }

    /// <summary>
    /// Int-backed with values 3 to 5, which differ from LSM_Video's 1, 2 and 4, so moving between
    /// the two needs a mapping rather than a cast.
    /// </summary>
    public enum TORBETOR_VIDEO_SYS
    {
        TORBETOR_VIDEO_PAL = 3,
        TORBETOR_VIDEO_NTSC_DROP = 4,
        TORBETOR_VIDEO_NTSC = 5
    }
}
namespace CTorbetorUtil
{
    /// <summary>
    /// Apart from TryParseNullable, every method is an instance method, and the instance state is
    /// only the readonly constants below, so the shared Converter instance is enough.
    /// </summary>
    public class CConvert
    {
        [ComVisible(false)]
        public delegate bool TryParseDelegate<T>(string value, out T result);

        public static CConvert Converter;
        /// <summary>
        /// 64-entry digit table: the index at which a byte is found is its 6-bit digit value.
        /// </summary>
        private static byte[] m_aCharASCIIBase64;

        /// <summary>
        /// Bits dropped from the low end of the decoded identifier before the seconds are read.
        /// </summary>
        private readonly byte CLIP_ID_SHIFT_DATE_TIME = 5;

        /// <summary>
        /// 2^29 - 1, keeping 29 bits of seconds once the shift is done.
        /// </summary>
        private readonly uint CLIP_ID_MASK_DATE_TIME = 536870911U;

        /// <summary>
        /// Seconds added to the masked value before it is added to the Unix epoch.
        /// </summary>
        private readonly int CLLIP_BASE_TIME = 1009843200;

        /// <summary>
        /// Null or empty input returns false but still gives a non-null result holding default(T),
        /// e.g. 0 for int; otherwise result carries whatever tryParse wrote, even when it failed.
        /// </summary>
        [ComVisible(false)]
        public static bool TryParseNullable<T>(string value, out T? result, CConvert.TryParseDelegate<T> tryParse) where T : struct
        {
            bool result2;
            if (string.IsNullOrEmpty(value))
            {
                result = new T?(default(T));
                result2 = false;
            }
            else
            {
                T value2;
                bool b = tryParse(value, out value2);
                result = new T?(value2);
                result2 = b;
            }
            return result2;
        }
        /// <summary>
        /// Little-endian: low byte first, e.g. 0x1234 gives {0x34, 0x12} and -1 gives {0xFF, 0xFF}.
        /// </summary>
        public byte[] Int16ToByteArray(short _Value)
        {
            byte[] array = new byte[2];
            array[1] = Convert.ToByte((_Value & 65280) >> 8);
            array[0] = Convert.ToByte(_Value & 255);
            return array;
        }
        /// <summary>
        /// Any array that is not exactly two bytes yields 0. Casting the shifted high byte to short
        /// first keeps the sign, e.g. {0xFF, 0xFF} gives -256 + 255 = -1.
        /// </summary>
        public short ByteArrayToInt16(params byte[] _ByteData)
        {
            short result = 0;
            if (_ByteData != null && _ByteData.Length == 2)
            {
                result = Convert.ToInt16(Convert.ToInt16((short)(_ByteData[1] << 8)) + _ByteData[0]);
            }
            return result;
        }
        public byte[] UInt16ToByteArray(ushort _Value)
        {
            return new byte[]
            {
                Convert.ToByte(_Value & 255), Convert.ToByte((_Value & 65280) >> 8)
            };
        }
        /// <summary>
        /// Wrong length yields 0; otherwise the result is high * 256 + low, at most 65535.
        /// </summary>
        public ushort ByteArrayToUInt16(params byte[] _ByteData)
        {
            ushort result = 0;
            if (_ByteData != null && _ByteData.Length == 2)
            {
                result = Convert.ToUInt16(Convert.ToUInt16((ushort)(_ByteData[1] << 8)) + _ByteData[0]);
            }
            return result;
        }
        /// <summary>
        /// The long mask 4278190080L lets the top byte be masked after sign extension, so -1 gives
        /// four 0xFF bytes.
        /// </summary>
        public byte[] Int32ToByteArray(int _Value)
        {
            return new byte[]
            {
                Convert.ToByte(_Value & 255), Convert.ToByte((_Value & 65280) >> 8), Convert.ToByte((_Value & 16711680) >> 16), Convert.ToByte((_Value & 4278190080L) >> 24)
            };
        }
        /// <summary>
        /// Null or a length other than 4 returns -1, where the other readers return 0. A top byte
        /// of 0x80 or more gives a negative result.
        /// </summary>
        public int ByteArrayToInt32(params byte[] _ByteData)
        {
            int result = -1;
            if (_ByteData != null && _ByteData.Length == 4)
            {
                result = (int)(_ByteData[3] << 24) + (_ByteData[2] << 16) + (_ByteData[1] << 8) + _ByteData[0];
            }
            return result;
        }
        public byte[] UInt32ToByteArray(uint _Value)
        {
            return new byte[]
            {
                Convert.ToByte((uint)(_Value & 255)), Convert.ToByte((_Value & 65280) >> 8), Convert.ToByte((_Value & 16711680) >> 16), Convert.ToByte((_Value & 4278190080L) >> 24)
            };
        }
        /// <summary>
        /// Shifts are done in ulong so a top byte at or above 0x80 does not pass through a negative
        /// int.
        /// </summary>
        public uint ByteArrayToUInt32(params byte[] _ByteData)
        {
            uint result = 0U;
            if (_ByteData != null && _ByteData.Length == 4)
            {
                result = Convert.ToUInt32(Convert.ToUInt32((ulong)((ulong)_ByteData[3] << 24)) + Convert.ToUInt32((ulong)((ulong)_ByteData[2] << 16)) + Convert.ToUInt32((ulong)((ulong)_ByteData[1] << 8)) + Convert.ToUInt32(_ByteData[0]));
            }
            return result;
        }
        /// <summary>
        /// The last mask is negative and the value is cast to ulong before the shift by 56, so that
        /// shift is logical and yields 0 to 255.
        /// </summary>
        public byte[] Int64ToByteArray(long _Value)
        {
            return new byte[]
            {
                Convert.ToByte((ulong)(_Value & 255L)), Convert.ToByte((ulong)((_Value & 65280L) >> 8)), Convert.ToByte((ulong)((_Value & 16711680L) >> 16)), Convert.ToByte((ulong)((_Value & 4278190080L) >> 24)), Convert.ToByte((ulong)((_Value & 1095216660480L) >> 32)), Convert.ToByte((ulong)((_Value & 280375465082880L) >> 40)), Convert.ToByte((ulong)((_Value & 71776119061217280L) >> 48)), Convert.ToByte((ulong)(_Value & -72057594037927936L) >> 56)
            };
        }
        public long ByteArrayToInt64(params byte[] _ByteData)
        {
            long result = 0L;
            if (_ByteData != null && _ByteData.Length == 8)
            {
                result = Convert.ToInt64((long)_ByteData[7] << 56) + ((long)_ByteData[6] << 48) + ((long)_ByteData[5] << 40) + ((long)_ByteData[4] << 32) + ((long)_ByteData[3] << 24) + ((long)_ByteData[2] << 16) + ((long)_ByteData[1] << 8) + _ByteData[0];
            }
            return result;
        }
        public byte[] UInt64ToByteArray(ulong _Value)
        {
            return new byte[]
            {
                Convert.ToByte(_Value & 255uL), Convert.ToByte((_Value & 65280uL) >> 8), Convert.ToByte((_Value & 16711680uL) >> 16), Convert.ToByte((_Value & 4278190080uL) >> 24), Convert.ToByte((_Value & 1095216660480uL) >> 32), Convert.ToByte((_Value & 280375465082880uL) >> 40), Convert.ToByte((_Value & 71776119061217280uL) >> 48), Convert.ToByte((_Value & 18374686479671623680uL) >> 56)
            };
        }
        public ulong ByteArrayToUInt64(params byte[] _ByteData)
        {
            ulong result = 0uL;
            if (_ByteData != null && _ByteData.Length == 8)
            {
                result = Convert.ToUInt64(Convert.ToUInt64((ulong)((ulong)_ByteData[7] << 56)) + (ulong)((ulong)_ByteData[6] << 48) + (ulong)((ulong)_ByteData[5] << 40) + (ulong)((ulong)_ByteData[4] << 32) + (ulong)((ulong)_ByteData[3] << 24) + (ulong)((ulong)_ByteData[2] << 16) + (ulong)((ulong)_ByteData[1] << 8) + (ulong)_ByteData[0]);
            }
            return result;
        }
        /// <summary>
        /// Builds a buffer of exactly _size bytes. If any character is above 0xFF, the raw UTF-16LE
        /// bytes are copied and zero-padded, and _unicode is true. Otherwise one byte per character
        /// is written and padded with spaces, e.g. "AB" with size 4 gives {65, 66, 32, 32}. Null
        /// gives all spaces.
        /// </summary>
        public byte[] StringToByteArray(string _value, int _size, out bool _unicode)
        {
            byte[] array = new byte[_size];
            _unicode = false;
            if (_value != null)
            {
                // Every UTF-16 code unit takes two bytes, so Length * 2 is the exact encoded size.
                byte[] array2 = new byte[_value.Length * 2];
                Encoding.Unicode.GetBytes(_value, 0, _value.Length, array2, 0);
                // Odd indices hold the high bytes of the little-endian code units, and a non-zero
                // one means the text is wider than one byte per character.
                for (int i = 1; i < array2.Length; i += 2)
                {
                    if (array2[i] != 0)
                    {
                        _unicode = true;
                        break;
                    }
                }
                int j;
                if (_unicode)
                {
                    // Longer text is cut at _size bytes, so an odd _size can split a character.
                    for (j = 0; j < _size; j++)
                    {
                        if (j < array2.Length)
                        {
                            array[j] = array2[j];
                        }
                        else
                        {
                            array[j] = 0;
                        }
                    }
                }
                else
                {
                    // Even indices hold the low byte, which here is the whole character.
                    for (j = 0; j < _size; j++)
                    {
                        if (j * 2 < array2.Length)
                        {
                            array[j] = array2[j * 2];
                        }
                        else
                        {
                            array[j] = 32;
                        }
                    }
                }
            }
            else
            {
                for (int k = 0; k < _size; k++)
                {
                    array[k] = Convert.ToByte(' ');
                }
            }
            return array;
        }
        /// <summary>
        /// Length-prefixed form: a 4-byte little-endian byte count, then the UTF-16LE bytes, e.g.
        /// "Hi" gives {4,0,0,0,72,0,105,0}. Null and "" both produce just a zero prefix. The
        /// offset-based ByteArrayToString reads this back.
        /// </summary>
        public byte[] StringToByteArray(string _value)
        {
            List<byte> list = new List<byte>();
            if (_value != null)
            {
                int num = _value.Length * 2;
                byte[] array = new byte[num];
                list.AddRange(this.Int32ToByteArray(num));
                Encoding.Unicode.GetBytes(_value, 0, _value.Length, array, 0);
                list.AddRange(array);
            }
            else
            {
                list.AddRange(this.Int32ToByteArray(0));
            }
            return list.ToArray();
        }
        /// <summary>
        /// Reverses the fixed-size writer. In unicode mode the whole array is decoded, so zero
        /// padding stays as U+0000 characters. Otherwise text stops at the first zero byte and
        /// space padding is kept. Null input returns null, and a leading zero returns "".
        /// </summary>
        public string ByteArrayToString(bool _unicode, params byte[] _ByteData)
        {
            string result = null;
            if (_ByteData != null)
            {
                if (_unicode)
                {
                    result = Encoding.Unicode.GetString(_ByteData, 0, _ByteData.Length);
                }
                else
                {
                    int num = Array.IndexOf<byte>(_ByteData, 0);
                    if (num == -1)
                    {
                        num = _ByteData.Length;
                    }
                    if (num > 0)
                    {
                        // Each byte goes to an even slot with a zero high byte, so it becomes the
                        // character with that code, e.g. {72, 105, 0} gives "Hi".
                        byte[] array = new byte[num * 2];
                        int i = 0;
                        int num2 = 0;
                        while (i < array.Length)
                        {
                            if (i % 2 == 0)
                            {
                                array[i] = _ByteData[num2];
                                num2++;
                            }
                            else
                            {
                                array[i] = 0;
                            }
                            i++;
                        }
                        result = Encoding.Unicode.GetString(array, 0, array.Length);
                    }
                    else
                    {
                        result = "";
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Reads a 4-byte length at _StartCounterSource, then that many UTF-16 bytes, and returns
        /// the offset just past them so calls can walk a buffer. E.g. start 0 over
        /// {4,0,0,0,72,0,105,0} gives "Hi" and returns 8.
        /// </summary>
        public int ByteArrayToString(out string _Value, int _StartCounterSource, params byte[] _ByteData)
        {
            int result = _StartCounterSource;
            _Value = "";
            if (_ByteData != null)
            {
                int num = this.ByteArrayToInt32(new byte[]
                {
                    _ByteData[result], 
                    _ByteData[result + 1], 
                    _ByteData[result + 2], 
                    _ByteData[result + 3]
                });
                result += 4;
                if (num > 0)
                {
                    _Value = Encoding.Unicode.GetString(_ByteData, result, num);
                }
                result += num;
            }
            return result;
        }
        /// <summary>
        /// Reads bytes 0 to 7 as base-64 digits, byte 7 least significant, so byte 7 - i lands at
        /// bit 6*i of a 48-bit value. Bytes not in the table add nothing. Fewer than 8 bytes, or
        /// any exception such as a null array, returns false with _creationDate left as
        /// DateTime.Now.
        /// </summary>
        public bool ExtractCreationDateFromMaterialId(byte[] _MaterialId, out DateTime _creationDate)
        {
            bool result = false;
            ulong num = 0uL;
            int num2 = 0;
            int startIndex = 0;
            int num3 = 0;
            _creationDate = DateTime.Now;
            try
            {
                if (_MaterialId.Length >= 8)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        startIndex = 6 * i;
                        num3 = Array.IndexOf<byte>(CConvert.m_aCharASCIIBase64, _MaterialId[7 - i]);
                        if (num3 >= 0)
                        {
                            num |= Convert.ToUInt64((ulong)Convert.ToUInt64((long)((long)num3) << (startIndex & 63)));
                        }
                    }
                    // Drops 5 bits, keeps 29 and adds the base. The largest result, 536870911 +
                    // 1009843200 = 1546714111, stays below int.MaxValue, so the conversion cannot
                    // overflow. E.g. a decoded value of 64 gives 2 plus the base seconds.
                    num2 = Convert.ToInt32((num >> (int)this.CLIP_ID_SHIFT_DATE_TIME & (ulong)this.CLIP_ID_MASK_DATE_TIME) + (ulong)this.CLLIP_BASE_TIME);
                    // The DateTime has an unspecified kind, and no time zone conversion is
                    // applied.
                    _creationDate = new DateTime(1970, 1, 1).AddSeconds(unchecked((double)num2));
                    result = true;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        static CConvert()
        {
            CConvert.m_aCharASCIIBase64 = new byte[]
            {
                48, 
                49, 
                50, 
                51, 
                52, 
                53, 
                54, 
                55, 
                56, 
                57, 
                65, 
                66, 
                67, 
                68, 
                69, 
                70, 
                71, 
                72, 
                73, 
                74, 
                75, 
                76, 
                77, 
                78, 
                79, 
                80, 
                81, 
                82, 
                83, 
                84, 
                85, 
                86, 
                87, 
                88, 
                89, 
                90, 
                97, 
                98, 
                99, 
                100, 
                101, 
                102, 
                103, 
                104, 
                105, 
                106, 
                107, 
                108, 
                109, 
                110, 
                111, 
                112, 
                113, 
                114, 
                115, 
                116, 
                117, 
                118, 
                119, 
                120, 
                121, 
                122, 
                45, 
                43
            };
            // Created after the table is filled, so the shared instance is ready when the type is
            // first used.
            CConvert.Converter = new CConvert();
        }
    }
}

public class TcConverters
{
    /// <summary>
    /// Casts the tctype by its numeric value, so it matches a TC_TYPE member only where the numbers
    /// agree.
    /// </summary>
    public static ulong ConvertFromStringToUInt64(string tcString, CIPRemoteConstants.LSM_Video videoStd, Xviewer.TimeCode.tctype tcType)
    {
        return ConvertFromStringToUInt64(tcString, videoStd, (CIPRemoteConstants.TC_TYPE)tcType);
    }

    /// <summary>
    /// Null or empty returns UInt64.MaxValue, and a malformed string returns 0. E.g. "10:20:30;15"
    /// becomes "10:20:30:15", giving frame 15, no drop flag, and time 10:20:30.
    /// </summary>
    public static ulong ConvertFromStringToUInt64(string tcString, CIPRemoteConstants.LSM_Video videoStd, CIPRemoteConstants.TC_TYPE tcType)
    {
        if (String.IsNullOrEmpty(tcString) == true)
        {
            return UInt64.MaxValue;
        }

        // Lets ';' before the frames count as a separator, so it is not rejected by the count
        // below.
        tcString = tcString.Replace(';', ':');

        int numberOfSeparator = tcString.Count(x => x== ':');
        
        // A trailing '.' sets the drop flag. It is left in the string, but the two-character frame
        // read ignores it, e.g. "10:20:30:15." still gives frame 15.
        bool hasDrop = tcString[tcString.Length - 1] == '.';

        try
        {
            uint frame = 0;
            if (numberOfSeparator == 3)
            {
                // Exactly two characters are taken after the last ':'. A shorter tail makes
                // Substring throw ArgumentOutOfRangeException, and the method then returns 0.
                var strFrames = tcString.Substring(tcString.LastIndexOf(":") + 1, 2);
                frame = uint.Parse(strFrames);
                tcString = tcString.Substring(0, tcString.LastIndexOf(":"));
            }
            else
            {
                // Thrown only so the FormatException handler below returns 0.
                throw new FormatException("Not 3 : separators in the timecode string!");
            }

            var cultureInfo = CultureInfo.InvariantCulture;
            // Only the time of day is supplied, and 1970-1-1 just fills the date. Invariant
            // culture keeps the parse the same on every machine, and an hour over 23 throws
            // FormatException, giving 0.
            var dateUpToSecond = DateTime.Parse("1970-1-1 " + tcString, cultureInfo);

            var cTimeCode = new TimeCode(dateUpToSecond, frame, hasDrop, videoStd, tcType);
            return TimeCode.GetUInt64FromTimeCode(cTimeCode);
        }
        catch (FormatException)
        {
            // 0 marks a malformed string, while UInt64.MaxValue above marks an empty one.
            return 0UL;
        }
        catch (ArgumentOutOfRangeException)
        {
            return 0UL;
        }
    }
}
