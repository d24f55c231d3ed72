/*
 * Performs timecode arithmetic through the LinX native library. A static constructor initializes
 * the library once, before any method of the class runs. Each operation normalizes its TimeCode
 * with FormatTimeCode and maps the frame rate to a LinX standard. It then packs date, time, frame
 * and parity into LINX_TIMECODE structs with LINX_SetTimecode and calls LINX_TimecodeOperation.
 * AddFields and SubtractFileds rebuild a TimeCode from the result's date and time fields, while
 * GetDuration returns the result's 64-bit user argument.
 */
using Lib.Common.Enum;
using Lib.Common.Time;
using LinxCsApi;
using System;
using Tmp = LinxCsApi.LinxCsApi;

namespace Lib.LinXApi {
    public static class LinXApi {
        /// <summary>
        /// The runtime calls this once, before the first use of the class, so every method below
        /// works against an initialized library; the settings allow up to 64 connections, turn on
        /// the non-aggressive CPU mode and turn on event callbacks.
        /// </summary>
        static LinXApi() {
            LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM list = new LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM {
                pUserName_c = "LINX_USER_PLACEHOLDER",
                pPassword_c = "LINX_PASSWORD_PLACEHOLDER",
                NbMaxLinxConnection_U32 = 64,
                NonAggressiveCpuUsageMode_U8 = 1,
                ActivateEventCallback_B = true,
                HeartbeatTimeout_U32 = 2000000000,
            };

            LinxCsApi.LinxCsApi.LINX_Initialize(ref list);
        }

        /// <summary>
        /// Maps the three supported rates: 25 to PAL, 29.97 to NTSC and 30 to NTSC_30. Any other
        /// rate throws here, before any native call is made.
        /// </summary>
        private static LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD GetStandard(FrameRate frameRate) {
            switch (frameRate) {
                case FrameRate.FPS_25:
                    return LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD.LINX_TIMECODE_PAL;

                case FrameRate.FPS_29_97:
                    return LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD.LINX_TIMECODE_NTSC;

                case FrameRate.FPS_30:
                    return LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD.LINX_TIMECODE_NTSC_30;

                default:
                    throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Dispatches on the sign of the count. Zero returns the input unchanged, a positive count
        /// adds, and a negative count is negated and subtracted, so -5 becomes SubtractFileds with
        /// 5.
        /// </summary>
        public static TimeCode AddFields(TimeCode timeCodeSrc, long fields) {
            if (fields == 0)
                return timeCodeSrc;

            if (fields > 0) {
                return AddFields(timeCodeSrc, (uint)fields);
            } else
                return SubtractFileds(timeCodeSrc, (uint)-fields);
        }

        private static TimeCode AddFields(TimeCode timeCodeSrc, uint fields) {
            timeCodeSrc = timeCodeSrc.FormatTimeCode();
            LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD standard = GetStandard(timeCodeSrc.FrameRate);

            var timeCodeIn = new LinxCsApi.LinxCsApi.LINX_TIMECODE();
            // Parity goes in as a byte, 1 for true and 0 for false. It is read back with
            // Convert.ToBoolean, which treats any nonzero byte as true.
            LinxCsApi.LinxCsApi.LINX_SetTimecode(standard, LinxCsApi.LinxCsApi.LINX_TIMECODE_TYPE.LINX_TIMECODE_HMST, (byte)timeCodeSrc.Day, (byte)timeCodeSrc.Month, (ushort)timeCodeSrc.Year, (byte)timeCodeSrc.Hour, (byte)timeCodeSrc.Minute, (byte)timeCodeSrc.Second, (byte)timeCodeSrc.Frame, Convert.ToByte(timeCodeSrc.Parity), 0, ref timeCodeIn);

            var timeCodeOut = new Tmp.LINX_TIMECODE();
            // The operand struct carries only the field count, set as its user argument; no date
            // or time is set on it.
            LinxCsApi.LinxCsApi.LINX_SetTimecodeUserArg(ref timeCodeOut, fields);

            var timeCodeResult = new LinxCsApi.LinxCsApi.LINX_TIMECODE();

            Tmp.LINX_TimecodeOperation(ref timeCodeIn, LinxCsApi.LinxCsApi.LINX_TIMECODE_OPERATION.LINX_TIMECODE_OPERATION_ADD, ref timeCodeOut, ref timeCodeResult);

            // Only the frame rate comes from the source. Date, time, frame and parity all come
            // from the native result.
            var t = new TimeCode(timeCodeSrc.FrameRate,
                           timeCodeResult.Year_U16,
                           timeCodeResult.Month_U8,
                           timeCodeResult.Day_U8,
                           timeCodeResult.Hour_U8,
                           timeCodeResult.Minute_U8,
                           timeCodeResult.Second_U8,
                           timeCodeResult.Frame_U8,
                           Convert.ToBoolean(timeCodeResult.Parity_U8)
                           );

            return t;
        }

        /// <summary>
        /// Both timecodes must share a frame rate, because a single LinX standard, taken from
        /// timeCodeOut, is used to encode both of them.
        /// </summary>
        public static ulong GetDuration(TimeCode timeCodeOut, TimeCode timeCodeIn) {
            if (timeCodeOut.FrameRate != timeCodeIn.FrameRate)
                throw new ArgumentException($"Diffierent {nameof(timeCodeOut.FrameRate)}, {timeCodeOut.FrameRate}, {timeCodeIn.FrameRate}");

            timeCodeOut = timeCodeOut.FormatTimeCode();
            timeCodeIn = timeCodeIn.FormatTimeCode();

            LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD standard = GetStandard(timeCodeOut.FrameRate);
            var timeCodeIn2 = new LinxCsApi.LinxCsApi.LINX_TIMECODE();
            LinxCsApi.LinxCsApi.LINX_SetTimecode(standard, LinxCsApi.LinxCsApi.LINX_TIMECODE_TYPE.LINX_TIMECODE_HMST, (byte)timeCodeIn.Day, (byte)timeCodeIn.Month, (ushort)timeCodeIn.Year, (byte)timeCodeIn.Hour, (byte)timeCodeIn.Minute, (byte)timeCodeIn.Second, (byte)timeCodeIn.Frame, Convert.ToByte(timeCodeIn.Parity), 0, ref timeCodeIn2);

            var timeCodeOut2 = new Tmp.LINX_TIMECODE();
            LinxCsApi.LinxCsApi.LINX_SetTimecode(standard, LinxCsApi.LinxCsApi.LINX_TIMECODE_TYPE.LINX_TIMECODE_HMST, (byte)timeCodeOut.Day, (byte)timeCodeOut.Month, (ushort)timeCodeOut.Year, (byte)timeCodeOut.Hour, (byte)timeCodeOut.Minute, (byte)timeCodeOut.Second, (byte)timeCodeOut.Frame, Convert.ToByte(timeCodeOut.Parity), 0, ref timeCodeOut2);

            var timeCodeResult = new LinxCsApi.LinxCsApi.LINX_TIMECODE();

            // The out timecode is the first operand and the in timecode the second. The difference
            // is read from the result's user argument, not from its date fields.
            Tmp.LINX_TimecodeOperation(ref timeCodeOut2, LinxCsApi.LinxCsApi.LINX_TIMECODE_OPERATION.LINX_TIMECODE_OPERATION_DIFF, ref timeCodeIn2, ref timeCodeResult);
            return timeCodeResult.UserArg_U64;
        }

        /// <summary>
        /// Follows the same steps as the private AddFields but uses the SUB operation. Because it
        /// is public and takes an unsigned count, callers can also reach it directly without the
        /// sign dispatch.
        /// </summary>
        public static TimeCode SubtractFileds(TimeCode timeCodeSrc, uint fields) {
            timeCodeSrc = timeCodeSrc.FormatTimeCode();
            LinxCsApi.LinxCsApi.LINX_TIMECODE_STANDARD standard = GetStandard(timeCodeSrc.FrameRate);

            var timeCodeIn = new LinxCsApi.LinxCsApi.LINX_TIMECODE();
            LinxCsApi.LinxCsApi.LINX_SetTimecode(standard, LinxCsApi.LinxCsApi.LINX_TIMECODE_TYPE.LINX_TIMECODE_HMST, (byte)timeCodeSrc.Day, (byte)timeCodeSrc.Month, (ushort)timeCodeSrc.Year, (byte)timeCodeSrc.Hour, (byte)timeCodeSrc.Minute, (byte)timeCodeSrc.Second, (byte)timeCodeSrc.Frame, Convert.ToByte(timeCodeSrc.Parity), 0, ref timeCodeIn);

            var timeCodeOut = new LinxCsApi.LinxCsApi.LINX_TIMECODE();
            LinxCsApi.LinxCsApi.LINX_SetTimecodeUserArg(ref timeCodeOut, fields);

            var timeCodeResult = new LinxCsApi.LinxCsApi.LINX_TIMECODE();

            LinxCsApi.LinxCsApi.LINX_TimecodeOperation(ref timeCodeIn, LinxCsApi.LinxCsApi.LINX_TIMECODE_OPERATION.LINX_TIMECODE_OPERATION_SUB, ref timeCodeOut, ref timeCodeResult);
            var t = new TimeCode(timeCodeSrc.FrameRate,
                           timeCodeResult.Year_U16,
                           timeCodeResult.Month_U8,
                           timeCodeResult.Day_U8,
                           timeCodeResult.Hour_U8,
                           timeCodeResult.Minute_U8,
                           timeCodeResult.Second_U8,
                           timeCodeResult.Frame_U8,
                           Convert.ToBoolean(timeCodeResult.Parity_U8)
                           );

            return t;
        }
    }
}
