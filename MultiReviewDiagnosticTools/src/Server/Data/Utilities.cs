using System;
using System.Text;

namespace MultiReviewDiagnosticTools.Server.Data
{
	/// <summary>
	/// Conversions between the ids' text and the byte buffers of LinX.
	/// </summary>
	public static class Utilities
	{
		/// <summary>
		/// The number in the text; uint.MaxValue, the unset marker, when it holds none.
		/// </summary>
		public static uint GetU32FromString(string _Text_s)
		{
			uint value_U32;
			return uint.TryParse(_Text_s, out value_U32) ? value_U32 : uint.MaxValue;
		}

		/// <summary>
		/// The text as ASCII in a buffer of exactly _Size_i bytes: cut, or padded with zeros.
		/// </summary>
		public static byte[] FromString(string _Text_s, int _Size_i)
		{
			byte[] pData_U8 = new byte[_Size_i];
			byte[] pText_U8 = Encoding.ASCII.GetBytes(_Text_s);
			Array.Copy(pText_U8, pData_U8, Math.Min(_Size_i, pText_U8.Length));
			return pData_U8;
		}

		/// <summary>
		/// The first _Size_i bytes as ASCII text, up to the first zero.
		/// </summary>
		public static string ToString(byte[] _pData_U8, int _Size_i)
		{
			string text = Encoding.ASCII.GetString(_pData_U8, 0, Math.Min(_Size_i, _pData_U8.Length));
			int end = text.IndexOf('\0');
			return end < 0 ? text : text.Substring(0, end);
		}
	}
}
