/*
 * Converts between a five-element keyword string array and the five byte-array fields KEYWORD0 to
 * KEYWORD4 of LAL_KEYWORD_ARRAY. Keywords longer than 12 characters are cut to their first 12 on
 * the way in. On the way out, each field is read back through ToDefaultCodingString, either as a
 * new array or as a single comma-separated log line.
 */
using System.Linq;
using System.Text;
using Lib.Base;
using MultiCameraReview.Core.Extentions;
using ObroRen;

// ReSharper disable once CheckNamespace
namespace MultiCameraReview.Common
{
    public static class ArrayHelper
    {
        /// <summary>
        /// 打包关键字信息
        /// </summary>
        /// <param name="keywordArray"></param>
        /// <param name="keywords"></param>
        public static void GetKeywords(string[] keywordArray, ref LAL_KEYWORD_ARRAY keywords)
        {
            // keywordArray must have at least five elements, otherwise indexing throws
            // IndexOutOfRangeException; any elements past index 4 are ignored.
            CutKwdString(keywordArray[0]).CopyToByteArray(ref keywords.KEYWORD0);
            CutKwdString(keywordArray[1]).CopyToByteArray(ref keywords.KEYWORD1);
            CutKwdString(keywordArray[2]).CopyToByteArray(ref keywords.KEYWORD2);
            CutKwdString(keywordArray[3]).CopyToByteArray(ref keywords.KEYWORD3);
            CutKwdString(keywordArray[4]).CopyToByteArray(ref keywords.KEYWORD4);
        }

        /// <summary>
        /// 裁剪超过12字符的kwd
        /// </summary>
        /// <param name="kwd"></param>
        /// <returns></returns>
        private static string CutKwdString(string kwd)
        {
            var resoult = kwd;
            // Null and strings of 12 characters or fewer pass through unchanged; a 15-character
            // keyword keeps only its first 12 characters.
            if (kwd != null && kwd.Length > 12)
            {
                resoult = kwd.Substring(0, 12);
            }
            return resoult;
        }

        /// <summary>
        /// 从关键字对象获取关键字数组;
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static string[] SetKeywords(this LAL_KEYWORD_ARRAY keywords)
        {
            return new[]
                {
                    keywords.KEYWORD0.ToDefaultCodingString(), keywords.KEYWORD1.ToDefaultCodingString(),
                    keywords.KEYWORD2.ToDefaultCodingString(), keywords.KEYWORD3.ToDefaultCodingString(),
                    keywords.KEYWORD4.ToDefaultCodingString()
                };
        }

        /// <summary>
        /// 从关键字数组获取关键字数组;
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static string[] SetKeywords(string[] keywords)
        {
            // The result always has exactly five slots: a shorter input leaves the trailing slots
            // null, and input elements past index 4 are dropped by the break below.
            var  resoult= new string[5];
            for (int i = 0; i < keywords.Length; i++)
            {
                if (i > resoult.Length-1)
                {
                    break;
                }
                if (keywords[i] != null&&keywords[i].Length > 12)
                {
                    // The truncation is written back into the caller's array as well as into the
                    // result.
                    keywords[i] = keywords[i].Substring(0, 12);
                }
                resoult[i] = keywords[i];
            }
            return resoult;
        }

        /// <summary>
        /// 从关键字对象获取日志字符串;
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static string GetString(this LAL_KEYWORD_ARRAY keywords)
        {
            var sb = new StringBuilder();
            // All five fields are always emitted, even when empty, giving the shape "k0, k1, k2,
            // k3, k4".
            sb.Append(keywords.KEYWORD0.ToDefaultCodingString()).Append(", ");
            sb.Append(keywords.KEYWORD1.ToDefaultCodingString()).Append(", ");
            sb.Append(keywords.KEYWORD2.ToDefaultCodingString()).Append(", ");
            sb.Append(keywords.KEYWORD3.ToDefaultCodingString()).Append(", ");
            sb.Append(keywords.KEYWORD4.ToDefaultCodingString());
            return sb.ToString();
        }
    }
}
