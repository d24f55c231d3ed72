using System;

namespace Lib.Base
{
    /// <summary>
    /// Edits of the characters of a text box, each giving a new array.
    /// </summary>
    public static class CharArrayExtensions
    {
        /// <summary>
        /// The first chars of the array, padded with '\0' up to length.
        /// </summary>
        public static char[] ConvertCharsToFirstLength(this char[] chars, int length)
        {
            var result = new char[length];
            Array.Copy(chars, result, Math.Min(length, chars.Length));
            return result;
        }

        /// <summary>
        /// The array with c inserted at index.
        /// </summary>
        public static char[] ConvertCharsToInsertLength(this char[] chars, int index, char c)
        {
            var result = new char[chars.Length + 1];
            Array.Copy(chars, result, index);
            result[index] = c;
            Array.Copy(chars, index, result, index + 1, chars.Length - index);
            return result;
        }

        /// <summary>
        /// The array without the length chars that start at index.
        /// </summary>
        public static char[] ConvertCharsToDeleteLength(this char[] chars, int index, int length)
        {
            var result = new char[chars.Length - length];
            Array.Copy(chars, result, index);
            Array.Copy(chars, index + length, result, index, chars.Length - index - length);
            return result;
        }
    }
}
