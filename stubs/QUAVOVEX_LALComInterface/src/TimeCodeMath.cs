// Part of the LAL COM stand-in (see QUAVOVEX_LALComInterfaceClass.cs): timecode and field counts.
namespace ObroRen
{
    using System;

    /// <summary>
    /// A timecode as a count of fields (two a frame) from 1 Jan of year 1, and back. PAL has 25
    /// frames a second, NTSC 30; NTSC drop-frame skips frames 0 and 1 of each minute but every
    /// tenth when drop is asked for.
    /// </summary>
    internal static class TimeCodeMath
    {
        private static int Fps(LAL_TIMECODE_STANDARD standard)
        {
            return standard == LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_PAL || standard == LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NONE ? 25 : 30;
        }

        private static bool IsDrop(LAL_TIMECODE_STANDARD standard, bool drop)
        {
            return drop && standard == LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NTSC_DROP;
        }

        public static long ToFields(LAL_TIMECODE tc, bool drop)
        {
            var fps = Fps(tc.TimecodeStandard_E);
            long days = 0;
            if (tc.Year_U16 > 0 && tc.Month_U8 > 0 && tc.Day_U8 > 0)
            {
                days = new DateTime(tc.Year_U16, tc.Month_U8, tc.Day_U8).Ticks / TimeSpan.TicksPerDay;
            }
            long minutes = (days * 24 + tc.Hour_U8) * 60 + tc.Minute_U8;
            long frames = (minutes * 60 + tc.Second_U8) * fps + tc.Frame_U8;
            if (IsDrop(tc.TimecodeStandard_E, drop))
            {
                frames -= 2 * (minutes - minutes / 10);
            }
            return frames * 2 + (tc.Parity_U8 != 0 ? 1 : 0);
        }

        public static LAL_TIMECODE FromFields(long fields, LAL_TIMECODE_STANDARD standard, LAL_TIMECODE_TYPE type, bool drop)
        {
            var fps = Fps(standard);
            var frames = fields / 2;
            if (IsDrop(standard, drop))
            {
                // 17982 frames in ten drop-frame minutes, 1798 in each minute after the first.
                var tens = frames / 17982;
                var rest = frames % 17982;
                frames += 18 * tens + (rest < 2 ? 0 : 2 * ((rest - 2) / 1798));
            }
            var seconds = frames / fps;
            var days = seconds / 86400;
            var date = days > 0 ? new DateTime(days * TimeSpan.TicksPerDay) : DateTime.MinValue;
            return new LAL_TIMECODE
            {
                TimecodeStandard_E = standard,
                TimecodeType_E = type,
                Year_U16 = (ushort)(days > 0 ? date.Year : 0),
                Month_U8 = (byte)(days > 0 ? date.Month : 0),
                Day_U8 = (byte)(days > 0 ? date.Day : 0),
                Hour_U8 = (byte)(seconds / 3600 % 24),
                Minute_U8 = (byte)(seconds / 60 % 60),
                Second_U8 = (byte)(seconds % 60),
                Frame_U8 = (byte)(frames % fps),
                Parity_U8 = (byte)(fields % 2)
            };
        }
    }
}
