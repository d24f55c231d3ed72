using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace CTorbetorUtil
{
    /// <summary>
    /// Conversion class
    /// </summary>
    public class CConvert
    {
        /// <summary>
        /// Generic TryParse with support for Nullable
        /// </summary>
        /// <typeparam name="T">Type of object to parse</typeparam>
        /// <param name="value">String to parse</param>
        /// <param name="result">Parsed value</param>
        /// <param name="tryParse">Specific TryParse method</param>
        /// <returns>TryParse result</returns>
        [ComVisible(false)]
        public static bool TryParseNullable<T>(
            string value, 
            out T? result, 
            TryParseDelegate<T> tryParse) 
            where T : struct
        {
            // Null or empty input never reaches the delegate: the result holds default(T) rather
            // than null, and false is returned.
            if (String.IsNullOrEmpty(value))
            {
                result = new Nullable<T>(default(T));
                return false;
            }

            T parsed;
            bool isValid = tryParse(value, out parsed);

            // The result is always assigned, even when tryParse fails, so callers must check the
            // return value and not HasValue.
            result = new Nullable<T>(parsed);
            return isValid;
        }

        /// <summary>
        /// The signature matches the framework's TryParse methods, so a method group such as
        /// int.TryParse can be passed directly.
        /// </summary>
        [ComVisible(false)]
        public delegate bool TryParseDelegate<T>(string value, out T result);

        /// <summary>
        /// A shared instance, because the conversion methods are instance members and keep no
        /// state.
        /// </summary>
        public static CConvert Converter = new CConvert();

        /// <summary>
        /// Convert Int16 in array of 2 byte.
        /// </summary>
        /// <param name="_Value">Int16 value to convert</param>
        /// <returns>Array of 2 bytes.</returns>
        public byte[] Int16ToByteArray(Int16 _Value)
        {
            byte[] lByteComputedValue = new byte[2];

            // Little-endian: the low byte goes to index 0. For example, 0x1234 gives { 0x34, 0x12
            // }.
            lByteComputedValue[1] = Convert.ToByte((_Value & 0xFF00) >> 8);
            lByteComputedValue[0] = Convert.ToByte((_Value & 0x00FF));

            return lByteComputedValue;
        }

        /// <summary>
        /// Convert array of 2 bytes in int16.
        /// </summary>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>Int16 value.</returns>
        public Int16 ByteArrayToInt16(params byte[] _ByteData)
        {
            Int16 i16Value = 0;
            // Any length other than exactly 2, or null, yields 0 and not an exception.
            if ((_ByteData != null) && (_ByteData.Length == 2))
            {
                // The cast to Int16 before adding lets a high byte of 0x80 or more produce a
                // negative value. For example, { 0xFE, 0xFF } gives -2.
                i16Value = Convert.ToInt16((Int16)(_ByteData[1] << 8) + _ByteData[0]);
            }
            return i16Value;
        }

        /// <summary>
        /// Convert UInt16 in array of 2 byte.
        /// </summary>
        /// <param name="_Value">UInt16 value to convert</param>
        /// <returns>Array of 2 bytes.</returns>
        public byte[] UInt16ToByteArray(UInt16 _Value)
        {
            byte[] lByteComputedValue = new byte[2];

            lByteComputedValue[1] = Convert.ToByte((_Value & 0xFF00) >> 8);
            lByteComputedValue[0] = Convert.ToByte((_Value & 0x00FF));

            return lByteComputedValue;
        }

        /// <summary>
        /// Convert array of 2 bytes in uint16.
        /// </summary>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>UInt16 value.</returns>
        public UInt16 ByteArrayToUInt16(params byte[] _ByteData)
        {
            UInt16 u16Value = 0;
            // Any length other than exactly 2, or null, yields 0.
            if ((_ByteData != null) && (_ByteData.Length == 2))
            {
                u16Value = Convert.ToUInt16((UInt16)(_ByteData[1] << 8) + _ByteData[0]);
            }
            return u16Value;
        }

        /// <summary>
        /// Convert Integer in array of 4 byte.
        /// </summary>
        /// <param name="_Value">Integer value to convert</param>
        /// <returns>Array of 4 bytes.</returns>
        public byte[] Int32ToByteArray(Int32 _Value)
        {
            byte[] lByteComputedValue = new byte[4];

            // 0xFF000000 is a uint, so the int is widened to long before masking. A negative value
            // therefore still gives a byte in 0..255 here.
            lByteComputedValue[3] = Convert.ToByte((_Value & 0xFF000000) >> 24);
            lByteComputedValue[2] = Convert.ToByte((_Value & 0x00FF0000) >> 16);
            lByteComputedValue[1] = Convert.ToByte((_Value & 0x0000FF00) >> 8);
            lByteComputedValue[0] = Convert.ToByte((_Value & 0x000000FF));

            return lByteComputedValue;
        }

        /// <summary>
        /// Convert array of 4 bytes in int.
        /// </summary>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>Integer value.</returns>
        public Int32 ByteArrayToInt32(params byte[] _ByteData)
        {
            // Unlike the other readers, invalid input (null or not 4 bytes) yields -1 here, not 0.
            Int32 i32Value = -1;
            if ((_ByteData != null) && (_ByteData.Length == 4))
            {
                // The int shift of byte 3 lets a top byte of 0x80 or more produce a negative
                // result. For example, { 0xFF, 0xFF, 0xFF, 0xFF } gives -1, which is
                // indistinguishable from the invalid-input value.
                i32Value = (_ByteData[3] << 24) + (_ByteData[2] << 16) + (_ByteData[1] << 8) + _ByteData[0];
            }
            return i32Value;
        }

        /// <summary>
        /// Convert UInteger in array of 4 byte.
        /// </summary>
        /// <param name="_Value">UInteger value to convert</param>
        /// <returns>Array of 4 bytes.</returns>
        public byte[] UInt32ToByteArray(UInt32 _Value)
        {
            byte[] lByteComputedValue = new byte[4];

            lByteComputedValue[3] = Convert.ToByte((_Value & 0xFF000000) >> 24);
            lByteComputedValue[2] = Convert.ToByte((_Value & 0x00FF0000) >> 16);
            lByteComputedValue[1] = Convert.ToByte((_Value & 0x0000FF00) >> 8);
            lByteComputedValue[0] = Convert.ToByte((_Value & 0x000000FF));

            return lByteComputedValue;
        }

        /// <summary>
        /// Convert array of 4 bytes in uint.
        /// </summary>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>UInteger value.</returns>
        public UInt32 ByteArrayToUInt32(params byte[] _ByteData)
        {
            UInt32 u32Value = 0;
            // Any length other than exactly 4, or null, yields 0.
            if ((_ByteData != null) && (_ByteData.Length == 4))
            {
                u32Value = ((UInt32)_ByteData[3] << 24) + ((UInt32)_ByteData[2] << 16) + ((UInt32)_ByteData[1] << 8) + _ByteData[0];
            }
            return u32Value;
        }

        /// <summary>
        /// Convert Integer in array of 8 byte.
        /// </summary>
        /// <param name="_Value">Integer value to convert</param>
        /// <returns>Array of 8 bytes.</returns>
        public byte[] Int64ToByteArray(Int64 _Value)
        {
            byte[] lByteComputedValue = new byte[8];

            // The cast to UInt64 is required because the mask is a ulong literal, and long & ulong
            // does not compile. The other masks fit in a long.
            lByteComputedValue[7] = Convert.ToByte(((UInt64)_Value & 0xFF00000000000000) >> 56);
            lByteComputedValue[6] = Convert.ToByte((_Value & 0x00FF000000000000) >> 48);
            lByteComputedValue[5] = Convert.ToByte((_Value & 0x0000FF0000000000) >> 40);
            lByteComputedValue[4] = Convert.ToByte((_Value & 0x000000FF00000000) >> 32);
            lByteComputedValue[3] = Convert.ToByte((_Value & 0x00000000FF000000) >> 24);
            lByteComputedValue[2] = Convert.ToByte((_Value & 0x0000000000FF0000) >> 16);
            lByteComputedValue[1] = Convert.ToByte((_Value & 0x000000000000FF00) >> 8);
            lByteComputedValue[0] = Convert.ToByte((_Value & 0x00000000000000FF));

            return lByteComputedValue;
        }

        /// <summary>
        /// Convert array of 8 bytes in Long.
        /// </summary>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>Integer value.</returns>
        public Int64 ByteArrayToInt64(params byte[] _ByteData)
        {
            Int64 i64Value = 0;
            // Any length other than exactly 8, or null, yields 0.
            if ((_ByteData != null) && (_ByteData.Length == 8))
            {
                // Each byte is widened to Int64 before shifting. An int shift would only use the
                // low 5 bits of the count, so << 32 and above would wrap.
                i64Value = (Int64)((Int64)_ByteData[7] << 56) + (Int64)((Int64)_ByteData[6] << 48) + (Int64)((Int64)_ByteData[5] << 40) + (Int64)((Int64)_ByteData[4] << 32) + (Int64)((Int64)_ByteData[3] << 24) + (Int64)((Int64)_ByteData[2] << 16) + (Int64)((Int64)_ByteData[1] << 8) + _ByteData[0];
            }
            return i64Value;
        }

        /// <summary>
        /// Convert ULong in array of 8 bytes.
        /// </summary>
        /// <param name="_Value">ULong value to convert</param>
        /// <returns>Array of 8 bytes.</returns>
        public byte[] UInt64ToByteArray(UInt64 _Value)
        {
            byte[] lByteComputedValue = new byte[8];

            lByteComputedValue[7] = Convert.ToByte((_Value & 0xFF00000000000000) >> 56);
            lByteComputedValue[6] = Convert.ToByte((_Value & 0x00FF000000000000) >> 48);
            lByteComputedValue[5] = Convert.ToByte((_Value & 0x0000FF0000000000) >> 40);
            lByteComputedValue[4] = Convert.ToByte((_Value & 0x000000FF00000000) >> 32);
            lByteComputedValue[3] = Convert.ToByte((_Value & 0x00000000FF000000) >> 24);
            lByteComputedValue[2] = Convert.ToByte((_Value & 0x0000000000FF0000) >> 16);
            lByteComputedValue[1] = Convert.ToByte((_Value & 0x000000000000FF00) >> 8);
            lByteComputedValue[0] = Convert.ToByte((_Value & 0x00000000000000FF));

            return lByteComputedValue;
        }

        /// <summary>
        /// Convert array of 8 bytes in ULong.
        /// </summary>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>ULong value.</returns>
        public UInt64 ByteArrayToUInt64(params byte[] _ByteData)
        {
            UInt64 u64Value = 0;
            if ((_ByteData != null) && (_ByteData.Length == 8))
            {
                u64Value = (UInt64)((UInt64)_ByteData[7] << 56) + (UInt64)((UInt64)_ByteData[6] << 48) + (UInt64)((UInt64)_ByteData[5] << 40) + (UInt64)((UInt64)_ByteData[4] << 32) + (UInt64)((UInt64)_ByteData[3] << 24) + (UInt64)((UInt64)_ByteData[2] << 16) + (UInt64)((UInt64)_ByteData[1] << 8) + _ByteData[0];
            }
            return u64Value;
        }

        /// <summary>
        /// Convert a String in byte array.
        /// </summary>
        /// <param name="_value">String to convert.</param>
        /// <param name="_size">The size of the array to complete (with ' ' for instance).</param>
        /// <param name="_unicode">Out parameter that indicates if the string is unicode</param>
        /// <returns>Array of byte conatining the string.</returns>
        public byte[] StringToByteArray(string _value, int _size, out bool _unicode)
        {
            // The output is always exactly _size bytes. Longer input is truncated, and shorter
            // input is padded.
            byte[] lByteValue = new byte[_size];
            byte[] lWorkValue;
            int lIndex;

            // _unicode is true only if some UTF-16 high byte is non-zero, meaning a character is
            // above U+00FF.
            _unicode = false;
            if (_value != null)
            {
                lWorkValue = new byte[_value.Length * 2];
                Encoding.Unicode.GetBytes(_value, 0, _value.Length, lWorkValue, 0);

                // Odd indices hold the high byte of each UTF-16 code unit.
                for (lIndex = 1; lIndex < lWorkValue.Length; lIndex = lIndex + 2)
                {
                    if (lWorkValue[lIndex] != 0)
                    {
                        _unicode = true;
                        break;
                    }
                }

                if (_unicode == true)
                {
                    // UTF-16 mode copies _size bytes, which is _size / 2 characters, and pads with
                    // 0x00.
                    for (lIndex = 0; lIndex < _size; lIndex++)
                    {
                        //on copie _size octets 
                        if (lIndex < lWorkValue.Length)
                        {
                            lByteValue[lIndex] = lWorkValue[lIndex];
                        }
                        else
                        {
                            lByteValue[lIndex] = 0x00;
                        }
                    }
                }
                else
                {
                    // Single-byte mode keeps only each low byte and pads with spaces. For example,
                    // "AB" with _size 4 gives { 0x41, 0x42, 0x20, 0x20 }.
                    for (lIndex = 0; lIndex < _size; lIndex++)
                    {
                        //on copie _size caractère (2 fois plus d'octet) 
                        if ((lIndex * 2) < lWorkValue.Length)
                        {
                            lByteValue[lIndex] = lWorkValue[lIndex * 2]; ;
                        }
                        else
                        {
                            lByteValue[lIndex] = 0x20; //' ';
                        }
                    }
                }
            }
            else
            {
                //chaîne vide 
                for (lIndex = 0; lIndex < _size; lIndex++)
                {
                    // A null string gives _size spaces, with _unicode left false.
                    lByteValue[lIndex] = Convert.ToByte(' ');
                }
            }
            return lByteValue;
        }

        /// <summary>
        /// Length-prefixed form: a 4-byte little-endian byte count followed by the UTF-16 bytes.
        /// For example, "AB" gives 04 00 00 00 41 00 42 00. Null gives a zero count only, so it
        /// reads back as "".
        /// </summary>
        public byte[] StringToByteArray(string _value)
        {
            List<byte> lByteValue = new List<byte>();

            if (_value != null)
            {
                int lValSize = _value.Length * 2;
                byte[] lIntBuf = Int32ToByteArray(lValSize);
                byte[] lStrBuf;

                lStrBuf = new byte[lValSize];

                lByteValue.AddRange(lIntBuf);
                Encoding.Unicode.GetBytes(_value, 0, _value.Length, lStrBuf, 0);
                lByteValue.AddRange(lStrBuf);
            }
            else
            {
                lByteValue.AddRange(Int32ToByteArray(0));
            }

            return lByteValue.ToArray();
        }

        /// <summary>
        /// Convert an array of byte in String.
        /// </summary>
        /// <param name="_unicode">indicate if the string is unicode</param>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>String.</returns>
        public string ByteArrayToString(bool _unicode, params byte[] _ByteData)
        {
            // Null input returns null. An empty or zero-led single-byte array returns "".
            string lValue = null;
            
            if (_ByteData != null)
            {
                 
                if (_unicode == true)
                {
                    lValue = Encoding.Unicode.GetString(_ByteData, 0, _ByteData.Length);
                }
                else
                {
                    int lStrValLength = 0;
                    //get the size
                    lStrValLength = Array.IndexOf(_ByteData, (byte)0);
                    if (lStrValLength == -1)
                    {
                        lStrValLength = _ByteData.Length;
                    }

                    if (lStrValLength > 0)
                    {
                        // Each byte is widened to a UTF-16 unit with a zero high byte, so byte
                        // values map one-to-one to U+0000..U+00FF. This is the inverse of the
                        // single-byte branch of StringToByteArray.
                        byte[] lStrVal = new byte[lStrValLength * 2];
                        int lIndex = 0;
                        int lIndex2 = 0;

                        for (lIndex = 0; lIndex < lStrVal.Length; lIndex++)
                        {
                            if ((lIndex % 2) == 0)
                            {
                                lStrVal[lIndex] = _ByteData[lIndex2];
                                lIndex2++;
                            }
                            else
                            {
                                lStrVal[lIndex] = 0;
                            }
                        }
                        lValue = Encoding.Unicode.GetString(lStrVal, 0, lStrVal.Length);
                    }
                    else
                    {
                        lValue = "";
                    }
                }
            }
            return lValue;
        }

        /// <summary>
        /// Convert an array of byte in String.
        /// </summary>
        /// <param name="_Value">Extracted string.</param>
        /// <param name="_StartCounterSource">start index in _ByteData of the string</param>
        /// <param name="_ByteData">The array of byte to convert.</param>
        /// <returns>last index read in _ByteData during extraction.</returns>
        public int ByteArrayToString(out string _Value, int _StartCounterSource, params byte[] _ByteData)
        {
            int lstCounter = _StartCounterSource;
            _Value = "";

            if (_ByteData != null)
            {
                //get the length
                int lStrLength;
                byte[] lStrLengthValues = new byte[4];

                lStrLengthValues[0] = _ByteData[lstCounter];
                lStrLengthValues[1] = _ByteData[lstCounter + 1];
                lStrLengthValues[2] = _ByteData[lstCounter + 2];
                lStrLengthValues[3] = _ByteData[lstCounter + 3];

                lStrLength = ByteArrayToInt32(lStrLengthValues);
                lstCounter += 4;
                //get the string
                if (lStrLength > 0)
                {
                    // lStrLength is a byte count, so it is expected to be even for UTF-16.
                    _Value = Encoding.Unicode.GetString(_ByteData, lstCounter, lStrLength);
                }
                lstCounter += lStrLength;
            }

            // The returned index points just past the string, ready for the next field. For
            // example, start 0 and "AB" return 8.
            return lstCounter;
        }

        private readonly byte CLIP_ID_SHIFT_DATE_TIME = 5;
        /// <summary>
        /// Only bits 5..33 of the decoded value hold the time, as a count of seconds.
        /// </summary>
        private readonly UInt32 CLIP_ID_MASK_DATE_TIME = 0x1FFFFFFF;   //29 bits set to 1        
        /// <summary>
        /// This count of seconds is added to the decoded field before it is applied from
        /// 1970-01-01.
        /// </summary>
        private readonly int CLLIP_BASE_TIME = 1009843200;
        private static byte[] m_aCharASCIIBase64 = new byte[] {0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39,
															0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4A, 
															0x4B, 0x4C, 0x4D, 0x4E, 0x4F, 0x50, 0x51, 0x52, 0x53, 0x54, 
															0x55, 0x56, 0x57, 0x58, 0x59, 0x5A, 0x61, 0x62, 0x63, 0x64, 
															0x65, 0x66, 0x67, 0x68, 0x69, 0x6A, 0x6B, 0x6C, 0x6D, 0x6E, 
															0x6F, 0x70, 0x71, 0x72, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 
															0x79, 0x7A, 0x2D, 0x2b};
        /// <summary>
        /// Extract the date from the guid
        /// </summary>
        /// <param name="_MaterialId">guid</param>
        /// <param name="_creationDate">out creation date</param>
        /// <returns>success of decodage</returns>
        public bool ExtractCreationDateFromMaterialId(byte[] _MaterialId, out DateTime _creationDate)
        {
            bool lbOk = false;
            UInt64 ll_Material = 0;
            int li_offset = 0;
            int li_index = 0;
            int li_DateTime;

            _creationDate = DateTime.Now;

            try
            {
                if (_MaterialId.Length >= 8)
                {
                    // Each of the first 8 bytes is a 6-bit digit, given by its index in the table.
                    // Byte 7 is the least significant digit, so the value spans 48 bits.
                    for (int li_i = 0; li_i < 8; li_i++)
                    {
                        li_offset = 6 * li_i;
                        // A byte not found in the table adds nothing, which is the same as digit
                        // 0. Decoding still reports success.
                        if ((li_index = Array.IndexOf((Array)m_aCharASCIIBase64, (Object)(Byte)_MaterialId[7 - li_i])) >= 0)
                        {
                            ll_Material |= ((UInt64)li_index << li_offset);
                        }
                    }

                    // Shift, then mask to 29 bits, then add the base. The sum stays below 2^31, so
                    // the int cast is lossless.
                    li_DateTime = (int)((ll_Material >> (CLIP_ID_SHIFT_DATE_TIME) & CLIP_ID_MASK_DATE_TIME) + (uint)CLLIP_BASE_TIME);

                    // The resulting DateTime has Kind Unspecified. No time-zone conversion is
                    // applied.
                    DateTime lbaseDate = new DateTime(1970, 1, 1);

                    _creationDate = lbaseDate.AddSeconds(li_DateTime);

                    lbOk = true;
                }
            }
            catch (Exception)
            {
            }

            return lbOk;
        }
    }
}
