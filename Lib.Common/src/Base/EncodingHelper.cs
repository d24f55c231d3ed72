using System.Text;

namespace Lib.Base
{
    /// <summary>
    /// The encoding of the text in the byte buffers exchanged with the servers and native parts.
    /// </summary>
    public static class EncodingHelper
    {
        public static Encoding DefaultEncoding
        {
            get { return Encoding.Default; }
        }

        /// <summary>
        /// Decodes a fixed-size buffer with DefaultEncoding, without the zero padding at its end.
        /// </summary>
        public static string ToDefaultCodingString(this byte[] bytes)
        {
            return DefaultEncoding.GetString(bytes).TrimEndZero();
        }
    }
}
