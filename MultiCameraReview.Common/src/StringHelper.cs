using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Lib.Base;
using Lib.Common.Enum;
using Lib.Common.Time;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Helper;
using Convert = System.Convert;

namespace MultiCameraReview.Common
{
    using ObroRen;

    /// <summary>
    /// The string helper.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// 获取指定字符的所在位置.
        /// </summary>
        /// <param name="pbyte">
        /// 字符串&gt;字节数组&lt;.
        /// </param>
        /// <returns>
        /// 所在位置.
        /// </returns>
        public static int GetOverIndex(this byte[] pbyte)
        {
            // Returns the index of the first zero byte, or the array length if there is none,
            // which is the length of a zero-terminated string.
            int iIndex = 0;
            while (iIndex < pbyte.Length)
            {
                if (pbyte[iIndex] == 0)
                {
                    break;
                }

                iIndex++;
            }

            return iIndex;
        }

        /// <summary>
        /// 清除字节数组（置为0）.
        /// </summary>
        /// <param name="pbyte">
        /// 现有的数组.
        /// </param>
        public static void ClearBytes(this byte[] pbyte)
        {
            for (var iIndex = 0; iIndex < pbyte.Length; iIndex++)
            {
                pbyte[iIndex] = 0;
            }
        }

        /// <summary>
        /// Tc拆分.
        /// </summary>
        /// <param name="strTc">
        /// The str tc.
        /// </param>
        /// <returns>
        /// The <see cref="int[]"/>.
        /// </returns>
        public static int[] TcToInts(string strTc)
        {
            // Splits on date and time separators and parses every part; for example "2020-01-02
            // 10:20:30;05" gives 2020,1,2,10,20,30,5. A non-numeric part throws.
            return strTc.Split(new[] { '-', ':', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }

        /// <summary>
        /// 获取字符串（LAL时间结构转换成字符串）.
        /// </summary>
        /// <param name="pTc">
        /// LAL_TIMECODE格式的时间.
        /// </param>
        /// <returns>
        /// 字符串格式的时间.
        /// </returns>
        static string GetStringFromTimeCode(LAL_TIMECODE pTc)
        {
            var timeCode = new TimeCode(pTc.TimecodeStandard_E.ToFrameRate(), pTc.Year_U16, pTc.Month_U8, pTc.Day_U8, pTc.Hour_U8, pTc.Minute_U8, pTc.Second_U8, pTc.Frame_U8, pTc.Parity_U8 != 0);
            return timeCode.ToString();
        }

        /// <summary>
        /// 获得Pgm.
        /// </summary>
        /// <param name="item">
        /// 远程的数据.
        /// </param>
        /// <returns>
        /// pgm.
        /// </returns>
        public static string GetPgmString(RemoteInfo item)
        {
            // Example: a remote not in PGM/preview mode with 2 controlled players gives "(2PGM)".
            var strPgm = (item.IsPgmPrevMode() ? "PGM/PRV" : string.Format("{0}PGM", item.GetNbCtrlPlayers()));
            return string.Format("({0})", strPgm);
        }

        /// <summary>
        /// 获取字符串.
        /// </summary>
        /// <param name="mcrTc">
        /// MCR格式时间数据.
        /// </param>
        /// <returns>
        /// 字符串格式的时间.
        /// </returns>
        public static string GetStringFromTimeCode(MCRTimeCode_S mcrTc)
        {
            return mcrTc.ToTimeCode().ToString();
        }

        /// <summary>
        /// 按年月日取得字符串.
        /// </summary>
        /// <param name="mcrTc">
        /// MCR时间.
        /// </param>
        /// <returns>
        /// 按年月日时间字符串.
        /// </returns>
        public static string GetStringFromTimeCodeH(MCRTimeCode_S mcrTc)
        {
            // Returns exactly the same result as GetStringFromTimeCode; no date-only cut is
            // applied.
            return mcrTc.ToTimeCode().ToString();
        }

        /// <summary>
        /// 按年月日分角度格式截取时间.
        /// </summary>
        /// <param name="strTc">
        /// 时间.
        /// </param>
        /// <returns>
        /// 分角度格式.
        /// </returns>
        public static string GetYmdStringFromTcString(string strTc)
        {
            if (strTc.IsNullOrEmpty())
            {
                return "";
            }
            // Returns the text after the first space. With no space, IndexOf gives -1 and the
            // whole string is returned.
            var iTimeStart = strTc.IndexOf(' ') + 1;
            var iTimeLen = strTc.Length - strTc.IndexOf(' ') - 1;
            return strTc.Substring(iTimeStart, iTimeLen);
        }

        /// <summary>
        /// LAL_TIMECODE结构时间转成string.
        /// </summary>
        /// <param name="t">
        /// LAL时间结构.
        /// </param>
        /// <returns>
        /// 字符串格式的时间.
        /// </returns>
        public static string ToTcString(this LAL_TIMECODE t)
        {
            return GetStringFromTimeCode(t);
        }

        /// <summary>
        /// 判断LAL_TIMECODE是否为空.
        /// </summary>
        /// <param name="t">
        /// LAL_TIMECODE结构体.
        /// </param>
        /// <returns>
        /// true:表示LAL_TIMECODE为空.
        /// </returns>
        public static bool IsNull(this LAL_TIMECODE t)
        {
            // Parity and the timecode standard are ignored, so an all-zero date and time counts as
            // empty whatever the standard.
            return t.Year_U16 == 0 && t.Month_U8 == 0 && t.Day_U8 == 0 && t.Hour_U8 == 0 && t.Minute_U8 == 0 && t.Second_U8== 0 && t.Frame_U8 == 0;
        }

        /// <summary>
        /// MCRTimeCode_S转成string.
        /// </summary>
        /// <param name="mcrTc">
        /// the mcr tc.
        /// </param>
        /// <returns>
        /// 字符串格式的时间.
        /// </returns>
        public static string ToTcString(this MCRTimeCode_S mcrTc)
        {
            return mcrTc.ToTimeCode().ToString();
        }

        /// <summary>
        /// The casts truncate silently, so a year above 65535 or a field above 255 wraps around.
        /// </summary>
        public static LAL_TIMECODE ToLAL_TIMECODE(this TimeCode t, LAL_TIMECODE_TYPE type)
        {
            var tc = new LAL_TIMECODE
            {
                Year_U16 = (ushort)t.Year,
                Month_U8 = (byte)t.Month,
                Day_U8 = (byte)t.Day,
                Hour_U8 = (byte)t.Hour,
                Minute_U8 = (byte)t.Minute,
                Second_U8 = (byte)t.Second,
                Frame_U8 = (byte)t.Frame,
                Parity_U8 = t.Parity ? (byte)1 : (byte)0,
                TimecodeStandard_E = t.FrameRate.ToLAL_TIMECODE_STANDARD(),
                TimecodeType_E = type
            };
            return tc;
        }

        public static LAL_TIMECODE_STANDARD ToLAL_TIMECODE_STANDARD(this FrameRate f)
        {
            switch (f)
            {
                case FrameRate.PAL:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL;
                case FrameRate.NTSC_NoDrop:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_NODROP;
                case FrameRate.NTSC_Drop:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_DROP;
                // Any frame rate without a LAL equivalent falls back to PAL.
                default:
                    return LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL;
            }
        }

        /// <summary>
        /// timecode字符串转换成lal时间格式数据.
        /// </summary>
        /// <param name="timeCode">
        /// timecode字符串.
        /// </param>
        /// <param name="tcStruct">
        /// Lal格式时间.
        /// </param>
        public static void GetTimeCodeFromString(TimeCode timeCode, ref LAL_TIMECODE tcStruct)
        {
            // Round-trips through text, so the struct's standard comes from the string form (';'
            // means drop-frame), and its year is whatever DateTime.Parse gives for that text.
            timeCode.ToString().TimeCodeStringToLalTimeCode(ref tcStruct);
        }

        /// <summary>
        /// sbyte[]数组转换成byte[]数组.
        /// </summary>
        /// <param name="pByte">
        /// 目标字节数组.
        /// </param>
        /// <param name="pSbyte">
        /// 源字节数组.
        /// </param>
        public static void GetByteFromSByteArray(ref byte[] pByte, sbyte[] pSbyte)
        {
            for (var iIndex = 0; iIndex < pSbyte.Length; iIndex++)
            {
                // The unchecked cast keeps the bit pattern of negative values. pByte must be at
                // least as long as pSbyte.
                pByte[iIndex] = unchecked((byte)pSbyte[iIndex]);
            }
        }

        /// <summary>
        /// 数组发生变化，取得最小的长度.
        /// </summary>
        /// <param name="pByte">
        /// 目标byte[].
        /// </param>
        /// <param name="pSbyte">
        /// 源byte[].
        /// </param>
        public static void GetByteFromByteArray(ref byte[] pByte, byte[] pSbyte)
        {
            // Copies only as many bytes as the shorter array holds; the rest of pByte is left
            // unchanged.
            var iLength = pByte.Length < pSbyte.Length ? pByte.Length : pSbyte.Length;
            for (var iIndex = 0; iIndex < iLength; iIndex++)
            {
                pByte[iIndex] = pSbyte[iIndex];
            }
        }

        /// <summary>
        /// 获取字符串的位数.
        /// </summary>
        /// <param name="iNumber">
        /// 转化前的字符串.
        /// </param>
        /// <returns>
        /// 获取字符串的位数.
        /// </returns>
        public static int GetMedian(int iNumber)
        {
            int iMedian = 1;
            int iNum = iNumber / 10;
            while (iNum != 0)
            {
                iNum = iNum / 10;
                iMedian = iMedian + 1;
            }

            return iMedian;
        }

        /// <summary>
        /// 判断字符串是不是数字.
        /// </summary>
        /// <param name="str">
        /// 验证的内容.
        /// </param>
        /// <returns>
        /// true 是数字 else 不是数字.
        /// </returns>
        public static bool IsNumeric(string str)
        {
            // An empty string counts as numeric; only ASCII digits are accepted.
            return str.ToCharArray().All(t => t >= '0' && t <= '9');
        }

        /// <summary>
        /// 获取一个LsmId的位置.
        /// </summary>
        /// <param name="strLsmid">
        /// 表示一个LsmId.
        /// </param>
        /// <returns>
        /// 一个LsmId的位置.3+3
        /// </returns>
        public static int GetPosFromLsmid(this string strLsmid)
        {
            // Strings shorter than 6 return 0, while non-digits at positions 3-5 return -1, so
            // callers see two different "not found" values. Example: "001023X" gives 23.
            if (strLsmid.Length < 6)
            {
                return 0;
            }

            int iPos = -1;
            try
            {
                var strPos = strLsmid.Substring(3, 3);
                if (IsNumeric(strPos))
                {
                    iPos = int.Parse(strPos);
                }
            }
            catch (Exception)
            {
                return iPos;
            }

            return iPos;
        }

        /// <summary>
        /// 获得Plst的位置.
        /// </summary>
        /// <param name="strLsmid">
        /// 表示LsmId.
        /// </param>
        /// <returns>
        /// Plst的位置.3+3
        /// </returns>
        public static int GetPlstPosFromLsmid(string strLsmid)
        {
            if (strLsmid.Length < 6)
            {
                return 0;
            }

            int iPos = -1;
            try
            {
                // Reads the first six characters as one number; for example "001023" gives 1023.
                strLsmid = strLsmid.Substring(0, 6);
                if (IsNumeric(strLsmid))
                {
                    iPos = int.Parse(strLsmid);
                }
            }
            catch (Exception)
            {
                return iPos;
            }

            return iPos;
        }

        /// <summary>
        /// 获取路由的编号.
        /// </summary>
        /// <param name="strLsmid">
        /// 表示一个LsmId.
        /// </param>
        /// <returns>
        /// 路由编号.
        /// </returns>
        public static byte GetDesChFromLsmid(this string strLsmid)
        {
            if (strLsmid.Length < 7)
            {
                return 0;
            }

            byte iChannel = 0;
            // Returns the encoded first byte of the seventh character, not its digit value; for
            // example '1' gives 49 under ASCII-compatible encodings.
            var strDes = strLsmid.Substring(6, 1);
            if (!strDes.IsNullOrEmpty())
            {
                iChannel = EncodingHelper.DefaultEncoding.GetBytes(strDes)[0];
            }

            return iChannel;
        }

        /// <summary>
        /// 获得服务器的名字.
        /// </summary>
        /// <param name="newServer">
        /// Lal的服务器.
        /// </param>
        /// <returns>
        /// 服务器的名字.
        /// </returns>
        public static string GetServerName(LAL_SERVERINFO newServer)
        {
            // Forces a terminator at index 31, so at most 31 bytes are decoded; the name array
            // must hold at least 32 bytes. This writes into the caller's array too, since arrays
            // are references.
            newServer.pName_c[31] = 0;
            return EncodingHelper.DefaultEncoding.GetString(newServer.pName_c).TrimEndZero();
        }

        /// <summary>
        /// Gets the server ip.
        /// </summary>
        /// <param name="newServer">The new server.</param>
        /// <returns>The Ip String.</returns>
        public static string GetServerIp(LAL_SERVERINFO newServer)
        {
            byte[] ips; // the store ip bytes
            switch (newServer.gbeIpAvailability)
            {
                case LAL_GBEIP_AVAILABILITY.GBEIP1_AVAILABLE:
                    ips = newServer.pIpAddress_GBE1;
                    break;
                case LAL_GBEIP_AVAILABILITY.GBEIP2_AVAILABLE:
                    ips = newServer.pIpAddress_GBE2;
                    break;
                default:
                    // Falls back to loopback when neither GbE port is reported available, so the
                    // caller always gets an address string.
                    ips = new byte[] { 127, 0, 0, 1 };
                    LogWriter.Write(TraceEventType.Information, "ServerManager::AddServer serverid:" + newServer.SerialNumber_U32 + " haven't use able ip.");
                    break;
            }

            string strIp = string.Format("{0}.{1}.{2}.{3}", ips[0], ips[1], ips[2], ips[3]);
            return strIp;
        }

        /// <summary>
        /// The get normal image path.
        /// </summary>
        /// <param name="strPath">
        /// The str path.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetNormalImagePath(string strPath)
        {
            if (-1 == strPath.IndexOf("_gray.jpg", StringComparison.Ordinal))
            {
                return strPath;
            }

            // Assumes "_gray.jpg" ends the path; it is found anywhere but the last 9 characters
            // are what get cut.
            return strPath.Substring(0, strPath.Length - string.Copy("_gray.jpg").Length) + ".jpg";
        }

        /// <summary>
        /// The get gray image path.
        /// </summary>
        /// <param name="strPath">
        /// The str path.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetGrayImagePath(string strPath)
        {
            if (-1 != strPath.IndexOf("_gray.jpg", StringComparison.Ordinal))
            {
                return strPath;
            }

            // Assumes the path ends in ".jpg"; the last four characters are replaced whatever they
            // are.
            return strPath.Substring(0, strPath.Length - string.Copy(".jpg").Length) + "_gray.jpg";
        }

        /// <summary>
        /// The copy from.
        /// </summary>
        /// <param name="des">
        /// The des.
        /// </param>
        /// <param name="src">
        /// The src.
        /// </param>
        public static void CopyFrom(this byte[] des, string src)
        {
            if (src != null)
            {
                // des must be large enough for the encoded bytes or this throws. No terminator is
                // added, so leftover bytes past the text stay unless des was cleared first.
                EncodingHelper.DefaultEncoding.GetBytes(src, 0, src.Length, des, 0);
                return;
            }

            // A null source writes only a leading zero, giving an empty string to readers that
            // stop at the first zero.
            des[0] = 0;
        }

        public static string GetStringFromSByte(sbyte[] src)
        {
            // The unchecked cast keeps the bit pattern, so -1 becomes 255, unlike Convert.ToByte,
            // which would throw.
            var dest = Array.ConvertAll(src, a => (byte)a);
            return EncodingHelper.DefaultEncoding.GetString(dest).TrimEndZero();
        }
    }
}
