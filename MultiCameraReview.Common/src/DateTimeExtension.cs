/*
 * Extension methods that parse a timecode string of the form "<date and time><separator><frame>"
 * into the LAL and MCR timecode structs. Both split at the first semicolon, or at the last colon
 * if there is no semicolon. The text before the separator goes through DateTime.Parse, and the
 * text after it becomes the frame byte. Only the LAL version strips dots first and sets the
 * timecode standard from the separator.
 */
namespace MultiCameraReview.Common
{
    using System;

    using ObroRen;

    /// <summary>
    /// The date time extension.
    /// </summary>
    public static class DateTimeExtension
    {
        /// <summary>
        /// Time Code格式转换成Lal的结构.
        /// </summary>
        /// <param name="strTc">
        /// Time Code字符串.
        /// </param>
        /// <param name="tcStruct">
        /// Lal时间.
        /// </param>
        public static void TimeCodeStringToLalTimeCode(this string strTc, ref LAL_TIMECODE tcStruct)
        {
            // Dots are removed before the separator search, so they never reach DateTime.Parse or
            // the frame number.
            var strTcArray = strTc.Replace(".", string.Empty);
            var index = strTcArray.IndexOf(';');
            tcStruct.TimecodeStandard_E = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_DROP;
            // A semicolon keeps NTSC drop-frame; otherwise the last colon is the separator and the
            // standard is PAL. "...10:20:30;15" gives frame 15 with NTSC drop, and
            // "...10:20:30:15" gives frame 15 with PAL.
            if (index == -1)
            {
                index = strTcArray.LastIndexOf(':');
                tcStruct.TimecodeStandard_E = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL;
            }

            var strFrame = strTcArray.Substring(index + 1);
            strTcArray = strTcArray.Substring(0, index);
            // DateTime.Parse uses the current culture and throws on text it cannot parse, and
            // nothing here catches the exception.
            var dtTc = DateTime.Parse(strTcArray);
            tcStruct.Year_U16 = (ushort)dtTc.Year;
            tcStruct.Month_U8 = byte.Parse(dtTc.Month.ToString());
            tcStruct.Day_U8 = byte.Parse(dtTc.Day.ToString());
            tcStruct.Hour_U8 = byte.Parse(dtTc.Hour.ToString());
            tcStruct.Minute_U8 = byte.Parse(dtTc.Minute.ToString());
            tcStruct.Second_U8 = byte.Parse(dtTc.Second.ToString());
            // byte.Parse throws if the frame text is not a number from 0 to 255.
            tcStruct.Frame_U8 = byte.Parse(strFrame);
        }

        /// <summary>
        /// Time Code格式转换成MCR的结构.
        /// </summary>
        /// <param name="strTc">
        /// Time Code字符串.
        /// </param>
        /// <param name="stMcrTc">
        /// MCR时间.
        /// </param>
        public static void TimeCodeStringToMcrTimeCode(this string strTc, ref MCRTimeCode_S stMcrTc)
        {
            // Uses the same split rule as the LAL version but keeps dots and sets no timecode
            // standard.
            var index = strTc.IndexOf(';');
            if (index == -1)
            {
                index = strTc.LastIndexOf(':');
            }

            var strFrame = strTc.Substring(index + 1);
            strTc = strTc.Substring(0, index);
            var dtTc = DateTime.Parse(strTc);

            stMcrTc.m_dwTCYear = (ushort)dtTc.Year;
            stMcrTc.m_dwTCMonth = byte.Parse(dtTc.Month.ToString());
            stMcrTc.m_dwTCday = byte.Parse(dtTc.Day.ToString());
            stMcrTc.m_dwTCHour = byte.Parse(dtTc.Hour.ToString());
            stMcrTc.m_dwTCMinute = byte.Parse(dtTc.Minute.ToString());
            stMcrTc.m_dwTCSecond = byte.Parse(dtTc.Second.ToString());
            stMcrTc.m_dwTCFrame = byte.Parse(strFrame);
        }

    }
}
