/*
 * String helpers that split a string at the first occurrence of a character and encode text to
 * bytes with the shared default encoding from EncodingHelper.
 */
using Lib.Base;
using MultiCameraReview.Core.Core;
using System;
using System.Text;

namespace MultiCameraReview.Core.Extentions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Private, so callers outside this class can only catch it as Exception.
        /// </summary>
        private class NotContainsSpliteCharException : Exception
        {
            private const string errormessage = @"Not Contains SpliteChar";

            public NotContainsSpliteCharException() : base(errormessage)
            {
            }
        }

        /// <summary>
        ///     截取spliteContent中第一个spliteChar并返回截取分割后的文本数组
        /// </summary>
        /// <param name="spliteContent">被分割文本</param>
        /// <param name="spliteChar">分割文本</param>
        /// <returns>
        ///     分割前半部分 ,spliteChar,分割后部分
        /// </returns>
        public static string[] FillArrayBySplichar(this string spliteContent, char spliteChar)
        {
            // Only the first occurrence splits: "a=b=c" with '=' gives "a", "=", "b=c"; a trailing
            // separator gives an empty third part, and a missing one throws.
            int index = spliteContent.IndexOf(spliteChar);
            if (index < 0)
            {
                throw new NotContainsSpliteCharException();
            }
            return new[]
                   {
                       spliteContent.Substring(0, index), spliteChar.ToString(),
                       spliteContent.Substring(index + 1, spliteContent.Length - index - 1)
                   };
        }

        /// <summary>
        /// 使用默认编码将该空字符串转为字节数组
        /// </summary>
        /// <param name="content">Content Info</param>
        /// <returns></returns>
        public static byte[] ToBytesWithDefauleCode(this string content)
        {
            return EncodingHelper.DefaultEncoding.GetBytes(content);
        }

        public static void CopyToByteArray(this string str, ref byte[] byteArray)
        {
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // Writes from index 0 of the array; an array too small for the encoded text
                    // makes GetBytes throw, which goes to ExceptionHandler. Null or empty text
                    // leaves the array untouched.
                    EncodingHelper.DefaultEncoding.GetBytes(str, 0, str.Length, byteArray, 0);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex, ExceptionType.Normal);
            }
        }
    }
}
