/*
 * Converts 16-, 32- and 64-bit integers to and from little-endian byte arrays. It also converts
 * strings to and from fixed-size byte fields or 4-byte length-prefixed UTF-16 blocks, decodes a
 * creation date from the first eight characters of a material identifier, and maps camera letters
 * and digits to numbers. Callers reach it through the static Converter instance, and no method
 * writes any field, so calls need no set order. Each string writer pairs with one
 * ByteArrayToString overload, and the length-prefixed reader decodes its prefix with
 * ByteArrayToInt32. The numeric decoders return a default on null or a wrong length instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorviVel
{
    public class CConvert
    {
        #region variables
        /// <summary>
        /// Single shared instance; since no method writes any field, it can be used from anywhere
        /// without setup.
        /// </summary>
        public static CConvert Converter = new CConvert();

        /// <summary>
        /// With the two constants below, used only by ExtractCreationDateFromMaterialId: the
        /// decoded 48-bit value is shifted right by 5 and masked to 29 bits, and that result is a
        /// count of seconds added to CLLIP_BASE_TIME.
        /// </summary>
        private readonly byte CLIP_ID_SHIFT_DATE_TIME = 5;
        private readonly uint CLIP_ID_MASK_DATE_TIME = 0x1FFFFFFF;
        private readonly int CLLIP_BASE_TIME = 0x3C30FC00; //  1009843200 --> 01/01/2002 : épochile 1970
        #endregion

        #region constructor
        /// <summary>
        /// Null or empty input returns false without calling tryParse. Result never ends up null:
        /// the empty case stores default(T), for example 0 for int, and otherwise it stores
        /// whatever tryParse wrote, even when tryParse returned false.
        /// </summary>
        static public bool TryParseNullable<T>(string value, out T? result, TryParseDelegate<T> tryParse) where T : struct
        {
            if (string.IsNullOrEmpty(value))
            {
                result = default(T);
                return false;
            }

            T tempResult;
            var success = tryParse(value, out tempResult);
            result = tempResult;

            return success;
        }

        /// <summary>
        /// Matches the signature of the framework TryParse methods, so for example int.TryParse can
        /// be passed as a method group to TryParseNullable.
        /// </summary>
        public delegate bool TryParseDelegate<T>(string value, out T result);
        #endregion

        #region public function

        /// <summary>
        /// Little-endian, low byte first: 0x1234 gives {0x34, 0x12} and -2 gives {0xFE, 0xFF},
        /// because each mask keeps the shifted byte in 0..255 before Convert.ToByte.
        /// </summary>
        public byte[] Int16ToByteArray(Int16 _Value)
        {
            byte[] l_Result = new byte[2];
            l_Result[1] = Convert.ToByte((_Value & 0x0000FF00) >> 8);
            l_Result[0] = Convert.ToByte((_Value & 0x000000FF));
            return l_Result;
        }

        public Int16 ByteArrayToInt16(params byte[] _ByteData)
        {
            Int16 l_Result = 0;
            if (_ByteData != null)
                if (_ByteData.Length == 2)
                {
                    // Casting the shifted high byte to Int16 restores the sign, so {0xFE, 0xFF}
                    // gives -256 + 254 = -2, and the sum always stays in Int16 range. Null or any
                    // length other than 2 yields 0.
                    l_Result = Convert.ToInt16((Int16)(_ByteData[1] << 8) + _ByteData[0]);
                }

            return l_Result;
        }

        public byte[] UInt16ToByteArray(UInt16 _Value)
        {
            byte[] l_Result = new byte[2];
            l_Result[1] = Convert.ToByte((_Value & 0x0000FF00) >> 8);
            l_Result[0] = Convert.ToByte((_Value & 0x000000FF));
            return l_Result;
        }

        public UInt16 ByteArrayToUInt16(params byte[] _ByteData)
        {
            UInt16 l_Result = 0;
            if (_ByteData != null)
                if (_ByteData.Length == 2)
                {
                    l_Result = Convert.ToUInt16((_ByteData[1] << 8) + _ByteData[0]);
                }

            return l_Result;
        }

        public byte[] Int32ToByteArray(Int32 _Value)
        {
            byte[] l_Result = new byte[4];
            // 0xFF000000 is a uint literal, so the expression runs in long: a negative value is
            // sign-extended, yet the mask still isolates bits 24 to 31 as a positive number, e.g.
            // -1 gives 0xFF in every byte.
            l_Result[3] = Convert.ToByte((_Value & 0xFF000000) >> 24);
            l_Result[2] = Convert.ToByte((_Value & 0x00FF0000) >> 16);
            l_Result[1] = Convert.ToByte((_Value & 0x0000FF00) >> 8);
            l_Result[0] = Convert.ToByte((_Value & 0x000000FF));
            return l_Result;
        }

        public Int32 ByteArrayToInt32(params byte[] _ByteData)
        {
            // Null or a length other than 4 returns -1, the same value that {0xFF, 0xFF, 0xFF,
            // 0xFF} decodes to, while the other decoders return 0 in that case.
            Int32 l_Result = -1;
            if (_ByteData != null)
                if (_ByteData.Length == 4)
                {
                    l_Result = (_ByteData[3] << 24) + (_ByteData[2] << 16) + (_ByteData[1] << 8) + _ByteData[0];
                }

            return l_Result;
        }

        public byte[] UInt32ToByteArray(UInt32 _Value)
        {
            byte[] l_Result = new byte[4];
            l_Result[3] = Convert.ToByte((_Value & 0xFF000000) >> 24);
            l_Result[2] = Convert.ToByte((_Value & 0x00FF0000) >> 16);
            l_Result[1] = Convert.ToByte((_Value & 0x0000FF00) >> 8);
            l_Result[0] = Convert.ToByte((_Value & 0x000000FF));
            return l_Result;
        }

        public UInt32 ByteArrayToUInt32(params byte[] _ByteData)
        {
            UInt32 l_Result = 0;
            if (_ByteData != null)
                if (_ByteData.Length == 4)
                {
                    l_Result = (UInt32)((_ByteData[3] << 24) + (_ByteData[2] << 16) + (_ByteData[1] << 8) + _ByteData[0]);
                }

            return l_Result;
        }

        public byte[] Int64ToByteArray(Int64 _Value)
        {
            byte[] l_Result = new byte[8];
            // The top byte is masked with an unchecked cast of the mask and then cast to UInt64
            // before shifting, so the shift by 56 is logical; a signed shift of a negative value
            // would leave a negative number and Convert.ToByte would throw.
            l_Result[7] = Convert.ToByte((UInt64)(_Value & unchecked((Int64)0xFF00000000000000)) >> 7 * (8));
            l_Result[6] = Convert.ToByte((_Value & 0x00FF000000000000) >> 6 * (8));
            l_Result[5] = Convert.ToByte((_Value & 0x0000FF0000000000) >> 5 * (8));
            l_Result[4] = Convert.ToByte((_Value & 0x000000FF00000000) >> 4 * (8));
            l_Result[3] = Convert.ToByte((_Value & 0x00000000FF000000) >> 3 * (8));
            l_Result[2] = Convert.ToByte((_Value & 0x0000000000FF0000) >> 2 * (8));
            l_Result[1] = Convert.ToByte((_Value & 0x000000000000FF00) >> 1 * (8));
            l_Result[0] = Convert.ToByte((_Value & 0x00000000000000FF) >> 0 * (8));
            return l_Result;
        }

        public Int64 ByteArrayToInt64(params byte[] _ByteData)
        {
            Int64 l_Result = 0;
            if (_ByteData != null)
                if (_ByteData.Length == 8)
                {
                    // Each byte is widened to Int64 before shifting, since shift counts on int use
                    // only their low five bits; byte 7 at or above 0x80 gives a negative result.
                    // Null or a length other than 8 yields 0.
                    l_Result = ((Int64)((Int64)_ByteData[7] << 7 * (8)) + ((Int64)_ByteData[6] << 6 * (8)) + ((Int64)_ByteData[5] << 5 * (8)) + ((Int64)_ByteData[4] << 4 * (8))
                             + ((Int64)_ByteData[3] << 3 * (8)) + ((Int64)_ByteData[2] << 2 * (8)) + ((Int64)_ByteData[1] << 1 * (8)) + ((Int64)_ByteData[0] << 0 * (8)));
                }

            return l_Result;
        }

        public byte[] UInt64ToByteArray(UInt64 _Value)
        {
            byte[] l_Result = new byte[8];
            l_Result[7] = Convert.ToByte((_Value & 0xFF00000000000000) >> 7 * (8));
            l_Result[6] = Convert.ToByte((_Value & 0x00FF000000000000) >> 6 * (8));
            l_Result[5] = Convert.ToByte((_Value & 0x0000FF0000000000) >> 5 * (8));
            l_Result[4] = Convert.ToByte((_Value & 0x000000FF00000000) >> 4 * (8));
            l_Result[3] = Convert.ToByte((_Value & 0x00000000FF000000) >> 3 * (8));
            l_Result[2] = Convert.ToByte((_Value & 0x0000000000FF0000) >> 2 * (8));
            l_Result[1] = Convert.ToByte((_Value & 0x000000000000FF00) >> 1 * (8));
            l_Result[0] = Convert.ToByte((_Value & 0x00000000000000FF) >> 0 * (8));
            return l_Result;
        }

        public UInt64 ByteArrayToUInt64(params byte[] _ByteData)
        {
            UInt64 l_Result = 0;
            if (_ByteData != null)
                if (_ByteData.Length == 8)
                {
                    l_Result = (UInt64)(((UInt64)_ByteData[7] << 7 * (8)) + ((UInt64)_ByteData[6] << 6 * (8))
                                      + ((UInt64)_ByteData[5] << 5 * (8)) + ((UInt64)_ByteData[4] << 4 * (8))
                                      + ((UInt64)_ByteData[3] << 3 * (8)) + ((UInt64)_ByteData[2] << 2 * (8))
                                      + ((UInt64)_ByteData[1] << 1 * (8)) + ((UInt64)_ByteData[0] << 0 * (8)));
                }

            return l_Result;
        }

        /// <summary>
        /// Always returns exactly _size bytes. The string is encoded as UTF-16LE; if every high
        /// byte is zero, one byte per character is written and padded with spaces, otherwise the
        /// UTF-16 bytes are copied, cut at _size and padded with zeros. Example: "AB" with size 4
        /// gives {0x41, 0x42, 0x20, 0x20}, _unicode false. Empty and null give all spaces.
        /// </summary>
        public byte[] StringToByteArray(string _value, int _size, out bool _unicode)
        {
            byte[] l_Result = new byte[_size];
            byte[] l_ByteString = null;
            _unicode = false;
            if (_value != null)
            {
                // init
                l_ByteString = new byte[_value.Length * 2];
                Encoding.Unicode.GetBytes(_value, 0, _value.Length, l_ByteString, 0);
                // Chercher si on à des valeurs pairs --> valeurs ASCII
                for (int i = 1; i < l_ByteString.Length; i = i + 2)
                {
                    // Odd indexes hold each character's high byte, so a single character above
                    // U+00FF switches the whole field to UTF-16.
                    if (l_ByteString[i] != 0)
                    {
                        _unicode = true;
                        break;
                    }
                }

                if (_unicode)
                {
                    for (int i = 0; i < _size; i++)
                    {
                        if (i < l_ByteString.Length)
                        {
                            l_Result[i] = l_ByteString[i];
                        }
                        else
                        {
                            l_Result[i] = 0;
                        }
                    }
                }
                else // Write ASCII
                {
                    for (int i = 0; i < _size; i++)
                    {
                        if ((i * 2) < l_ByteString.Length)
                        {
                            // Keeps only the low byte of each character, so U+00E9 is stored as
                            // the single byte 0xE9.
                            l_Result[i] = l_ByteString[i * 2];
                        }
                        else
                        {
                            l_Result[i] = (byte)' ';
                        }
                    }
                }
            }
            else
            {
                // Null leaves _unicode false and fills the field with spaces.
                for (int i = 0; i < _size; i++)
                {
                    l_Result[i] = Convert.ToByte(' ');
                }
            }


            return l_Result;
        }

        /// <summary>
        /// Writes a 4-byte little-endian byte count followed by the UTF-16LE bytes: "Hi" gives {4,
        /// 0, 0, 0, 0x48, 0, 0x69, 0}. Null writes only a zero count and reads back as an empty
        /// string.
        /// </summary>
        public byte[] StringToByteArray(string _value)
        {
            List<byte> l_Result = new List<byte>();
            byte[] l_ByteString = null;

            if (_value != null)
            {
                // init
                int l_Size = _value.Length * 2;
                l_ByteString = new byte[l_Size];
                l_Result.AddRange(Int32ToByteArray(l_Size));
                Encoding.Unicode.GetBytes(_value, 0, _value.Length, l_ByteString, 0);
                l_Result.AddRange(l_ByteString);
            }
            else
            {
                l_Result.AddRange(Int32ToByteArray(0));
            }


            return l_Result.ToArray();
        }

        /// <summary>
        /// Reads a field written by the fixed-size StringToByteArray; null input returns null.
        /// </summary>
        public string ByteArrayToString(bool _unicode, params byte[] _ByteData)
        {
            string l_Result = null;
            int l_NulPosition = 0;
            if (_ByteData != null)
            {
                if (_unicode) // si la chaine est en unicode directement
                {
                    // Zero bytes used as padding are kept and come back as trailing '\0'
                    // characters.
                    l_Result = Encoding.Unicode.GetString(_ByteData, 0, _ByteData.Length);
                }
                else // chaine en ASCII
                {
                    //** Récupérer la valeur 0 dans le tableau
                    l_NulPosition = Array.IndexOf(_ByteData, (byte)0);
                    // The string ends at the first zero byte, or at the array end when there is
                    // none; a zero in the first byte gives the empty string.
                    if (l_NulPosition == -1)
                        l_NulPosition = _ByteData.Length;

                    if (l_NulPosition > 0)  // Si la chaine n'est pas vide
                    {
                        // Each byte becomes a UTF-16 code unit with a zero high byte, so bytes
                        // 0x80 to 0xFF map to U+0080 to U+00FF; space padding is not trimmed, so
                        // {0x41, 0x42, 0x20, 0x20} gives "AB  ".
                        byte[] l_Ub = new byte[l_NulPosition * 2]; // Tableau qui contiendra le tableau unicode
                        for (int i = 0, j = 0; i < l_Ub.Length; i++)
                        {
                            if (i % 2 == 0)
                            {
                                l_Ub[i] = _ByteData[j];
                                j++;
                            }
                            else
                                l_Ub[i] = 0;
                        }

                        l_Result = Encoding.Unicode.GetString(l_Ub, 0, l_Ub.Length);
                    }
                    else
                        l_Result = "";
                }
            }

            return l_Result;
        }

        /// <summary>
        /// Convertir un tableau de bytes en une chaine unicode
        /// </summary>
        /// <param name="_Value"> La chaine résultat </param>
        /// <param name="_StartCounterSource"> position de départ dans le tableau </param>
        /// <param name="_ByteData"> Le tableau de bytes</param>
        /// <returns> Retourne la nouvelle position à partir de laquelle on peut continuer à convertir </returns>
        public int ByteArrayToString(out string _Value, int _StartCounterSource, params byte[] _ByteData)
        {
            // Counterpart of the length-prefixed StringToByteArray. Null data leaves _Value empty
            // and returns the start unchanged. Example: the eight bytes for "Hi" read from 0 give
            // "Hi" and return 8, where the next field starts.
            int l_Result = _StartCounterSource;
            _Value = "";
            if (_ByteData != null)
            {
                // Fewer than four bytes after the start throws IndexOutOfRangeException while
                // building the prefix, and a count past the array end makes GetString throw.
                int l_Size;

                //** Récupérer les 4 premiers caractères du tableau pour connaitre la longueur de la chaine
                byte[] l_Size_a = new byte[4] { _ByteData[l_Result], _ByteData[l_Result + 1], _ByteData[l_Result + 2], _ByteData[l_Result + 3] };
                l_Size = ByteArrayToInt32(l_Size_a);
                l_Result += 4;
                if (l_Size > 0)
                {
                    _Value = Encoding.Unicode.GetString(_ByteData, l_Result, l_Size);
                }
                // A negative count skips decoding but is still added, so the returned position
                // moves back.
                l_Result += l_Size;
            }

            return l_Result;
        }

        /// <summary>
        /// 64-symbol alphabet for the material identifier: a symbol's index in this table is its
        /// 6-bit value, e.g. '0' is 0, 'A' is 10, 'a' is 36 and '+' is 63.
        /// </summary>
        private static byte[] m_aCharASCIIBase64 = { 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, // '0'...'9'
                                     0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4A, 0x4B, 0x4C, 0x4D, // 'A'...'Z'
                                     0x4E, 0x4F, 0x50, 0x51, 0x52, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5A,
                                     0x61, 0x62, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6A, 0x6B, 0x6C, 0x6D, // 'a'...'z'
                                     0x6E, 0x6F, 0x70, 0x71, 0x72, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7A,
                                     0x2D, 0x2B  // '-','+'
                                        };

        /// <summary>
        /// Parcourir le ClipID à l'envers pour calculer la date
        /// </summary>
        /// <param name="_MaterialId"> chaine de caractère ClipID</param>
        /// <param name="_creationDate"> retourner la date de création</param>
        /// <returns> true si la date a pu être extraite </returns>
        public bool ExtractCreationDateFromMaterialId(byte[] _MaterialId, out DateTime _creationDate)
        {
            DateTime l_tempDate;
            bool l_Result = false;
            UInt64 l_clipIdAsUInt = 0;
            Int32 l_seconds = 0;
            int l_position = 0;
            int l_caraterHexa = 0;
            _creationDate = DateTime.Now;
            try
            {
                // Null input throws inside the try and, like fewer than 8 bytes, returns false
                // with _creationDate left as DateTime.Now. Only the first 8 bytes are read.
                if (_MaterialId.Length >= 8)
                {
                    for (int l_counter = 0; l_counter < 8; l_counter++)
                    {
                        l_position = l_counter * 6;

                        // De droite à gauche on extrait les 8 caractères base 64 correspondants aux 48 premiers bits de l'identifiant matériel
                        if ((l_caraterHexa = System.Array.IndexOf<byte>(m_aCharASCIIBase64, _MaterialId[7 - l_counter])) >= 0)
                        {
                            // Byte 7 supplies bits 0 to 5 and byte 0 bits 42 to 47; a byte missing
                            // from the table is skipped and adds zero bits. Example: "0000000W"
                            // gives 32, since 'W' is at index 32.
                            l_clipIdAsUInt |= (System.Convert.ToUInt64((System.Convert.ToUInt64(l_caraterHexa)) << l_position));
                        }
                    }

                    // Takes bits 5 to 33 of the 48-bit value, 29 bits in all, as seconds added to
                    // the base. The highest sum, 0x1FFFFFFF + 0x3C30FC00, is 1546714111 and fits
                    // in Int32, so ToInt32 cannot overflow here.
                    l_seconds = System.Convert.ToInt32(unchecked((l_clipIdAsUInt >> CLIP_ID_SHIFT_DATE_TIME) & CLIP_ID_MASK_DATE_TIME) + (UInt64)CLLIP_BASE_TIME);

                    // Récupération de la date de création
                    l_tempDate = new DateTime(1970, 1, 1);
                    // The result has Kind Unspecified. Continuing the example, 32 >> 5 is 1, so
                    // the date is one second after the base time; eight '0' characters give the
                    // base time itself.
                    _creationDate = l_tempDate.AddSeconds(l_seconds);

                    l_Result = true;
                }
            }
            catch (Exception)
            {
            }

            return l_Result;

        }

        /// <summary>
        /// Maps the letters 'A' to 'F', in either case, to 0 to 5; any other character also returns
        /// 0, the same as 'A'.
        /// </summary>
        public byte GetCameraIndex(char _camera)
        {
            try
            {
                if ((_camera == 'A') || (_camera == 'a'))
                {
                    return 0;
                }
                else if ((_camera == 'B') || (_camera == 'b'))
                {
                    return 1;
                }
                else if ((_camera == 'C') || (_camera == 'c'))
                {
                    return 2;
                }
                else if ((_camera == 'D') || (_camera == 'd'))
                {
                    return 3;
                }
                else if ((_camera == 'E') || (_camera == 'e'))
                {
                    return 4;
                }
                else if ((_camera == 'F') || (_camera == 'f'))
                {
                    return 5;
                }

                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Maps a first character of '1' to '6' to 'A' to 'F'; null, empty or any other first
        /// character gives 'A'. Characters after the first are ignored.
        /// </summary>
        public char GetCamera(string _cam)
        {
            char l_Result = 'A';
            try
            {
                if (_cam.Length > 0)
                {
                    if (_cam[0] == '1')
                    {
                        return 'A';
                    }
                    else if (_cam[0] == '2')
                    {
                        return 'B';
                    }
                    else if (_cam[0] == '3')
                    {
                        return 'C';
                    }
                    else if (_cam[0] == '4')
                    {
                        return 'D';
                    }
                    else if (_cam[0] == '5')
                    {
                        return 'E';
                    }
                    else if (_cam[0] == '6')
                    {
                        return 'F';
                    }
                }
            }
            catch
            { }

            return l_Result;
        }

        /// <summary>
        /// Maps an uppercase first letter 'A' to 'F' to 1 to 6; lowercase or other characters give
        /// 1, while null or empty input is caught and gives 0, the only way to get 0.
        /// </summary>
        public byte GetCamNum(string _cam)
        {
            byte l_Result = 0;
            try
            {
                switch (_cam[0])
                {
                    case 'A':
                        l_Result = 1;
                        break;

                    case 'B':
                        l_Result = 2;
                        break;

                    case 'C':
                        l_Result = 3;
                        break;

                    case 'D':
                        l_Result = 4;
                        break;

                    case 'E':
                        l_Result = 5;
                        break;

                    case 'F':
                        l_Result = 6;
                        break;

                    default:
                        l_Result = 1;
                        break;
                }
            }
            catch
            { }

            return l_Result;
        }
        #endregion
    }
}
