/*
 * Counts fields between two timecodes and adds a base offset. The result is 0 whenever either
 * timecode's date fails a coarse range check or the subtraction throws; the exception is logged.
 */
using System;
using Lib.Common.Time;
using Lib.LinXApi;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// 时间码扩展
    /// </summary>
    public static class TimeCodeExtension
    {
        public static long  CounutTimeCode(this TimeCode srcTc,uint srcBaseFileds, TimeCode targetTc)
        {
            long totalFile = 0;
            try
            {
                if (TimeCodeIsValid(srcTc) && TimeCodeIsValid(targetTc))
                {
                    TimeCodeSpan span = srcTc.SubtractTimeCode(targetTc);
                    // For example, a span of 50 fields with srcBaseFileds 100 gives 150.
                    totalFile = span.TotalFields + srcBaseFileds;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "CommandEventHandler::CounutTimeCode fired a exception:", ex);
            }
            return totalFile;
        }

        private static bool TimeCodeIsValid(TimeCode tc)
        {
            // Only the ranges are checked: year at least 1970, month 1 to 12, day 1 to 31. The day
            // is not checked against the length of its month.
            return tc.Year >= 1970 && tc.Month >= 1 && tc.Month <= 12 && tc.Day >= 1 && tc.Day <= 31;
        }
    }
}
