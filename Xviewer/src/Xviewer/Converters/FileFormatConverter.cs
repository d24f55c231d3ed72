/*
 * Turns a file format value into the label shown for it, either through WPF data binding or
 * through the static ToString helper. ToString sends its calls through one shared converter
 * instance, so both paths produce identical text. Convert does the mapping with a single switch,
 * where related formats share a label and any value without its own case becomes an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace Xviewer.Converters
{
    class FileFormatConverter : IValueConverter
    {
        /// <summary>
        /// Shared converter used by ToString. Convert keeps no state, so this one instance can
        /// serve every call.
        /// </summary>
        private static FileFormatConverter instance = new FileFormatConverter();

        /// <summary>
        /// Gives code outside bindings the same label that bindings get. The target type, parameter
        /// and culture are passed as null because Convert reads only the value. For example,
        /// ToString(FileFormatEnum.AVI) returns "AVI".
        /// </summary>
        public static String ToString(FileFormatEnum val)
        {
            return (String)instance.Convert(val,null,null,null);
        }

        #region IValueConverter Members

        /// <summary>
        /// Ignores targetType, parameter and culture. The label depends on the value alone, so the
        /// text is the same in every culture.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            string result = "";
            // The value must be a boxed FileFormatEnum. A null value makes this unboxing cast
            // throw, so it never reaches the default branch.
            switch ((FileFormatEnum)value)
            {
                // Regular and demo variants fall through to one label, so a demo file displays the
                // same as its full counterpart. For example, MXF_OP1a_2mb_demo yields the Multicam
                // 8.4 text.
                case FileFormatEnum.MXF_OP1a_2mb:
                case FileFormatEnum.MXF_OP1a_2mb_demo:
                    result = "TORBETOR MXF 2MB (Multicam 8.4 compatible)";
                    break;
                case FileFormatEnum.MXF_OP1a_2mb_BAVD:
                case FileFormatEnum.MXF_OP1a_2mb_BAVD_demo:
                    result = "TORBETOR MXF 2MB BAVD (Multicam 9 and later)";
                    break;
                case FileFormatEnum.MXF_OP1a_XDCAM:
                    result = "MXF OP1a (XDCAM)";
                    break;
                case FileFormatEnum.MOV_file:
                    result = "QuickTime Movie";
                    break;
                case FileFormatEnum.Win_Media_file:
                    result = "Windows Media";
                    break;
                case FileFormatEnum.AvidMxfOpAtom:
                    result = "MXFOPAtom Avid";
                    break;
                case FileFormatEnum.AVI:
                    result = "AVI";
                    break;
                case FileFormatEnum.MXF_OP1a:
                    result = "MXF OP1A (Standard SMPTE)";
                    break;
                case FileFormatEnum.Dv_Raw:
                    result = "DV RAW";
                    break;
                case FileFormatEnum.Dv_Dif:
                    result = "DV-DIF";
                    break;
                case FileFormatEnum.P2:
                    result = "MXF P2";
                    break;
                case FileFormatEnum.Mpeg2PS:
                    result = "MPEG Program Stream";
                    break;
                case FileFormatEnum.Mpeg2TS:
                    result = "MPEG Transport Stream";
                    break;
                case FileFormatEnum.Mpeg2ES:
                    result = "MPEG Elementary Streams";
                    break;
                case FileFormatEnum.MXF_OP1b:
                    result = "Mxf OP1b";
                    break;
                case FileFormatEnum.MXF_Opatom_CCTV:
                    result = "Mxf Opatom CCTV";
                    break;
                case FileFormatEnum.MXF_OP1a_XAVC:
                    result = "Mxf OP1a XAVC";
                    break;
                case FileFormatEnum.MXF_OP1a_ARDZDFHDF:
                    result = "Mxf OP1a ARD/ZDF/HDF";
                    break;
                case FileFormatEnum.RawPCM:
                    result = "RawPCM";
                    break;
                case FileFormatEnum.Wave:
                    result = "WAVE";
                    break;
                case FileFormatEnum.Dash:
                    result = "MPEG DASH";
                    break;
                case FileFormatEnum.Mp4:
                    result = "MP4";
                    break;
                case FileFormatEnum.MxfAs11_UKDPP:
                    result = "Mxf OP1a AS11 Ukdpp";
                    break;
                case FileFormatEnum.MOV_ref:
                    result = "QuickTime Reference";
                    break;
                case FileFormatEnum.CleanEdit_ref:
                    result = "CleanEdit REF";
                    break;        
                case FileFormatEnum.TORBETORClip_file:
                    result = "TORBETOR Clip";
                    break;
                case FileFormatEnum.Transcoded_file:
                    result = "Transcoded";
                    break;
                case FileFormatEnum.CG_file:
                    result = "CG Template Media";
                    break;
                case FileFormatEnum.Picture_file:
                    result = "Picture Media";
                    break;
                case FileFormatEnum.KM_file:
                    result = "KM Media";
                    break;
                // Not_specified and any enum value without a case of its own both produce an empty
                // string rather than throwing.
                case FileFormatEnum.Not_specified:
                    result = "";
                    break;
                default:
                    result = "";
                    break;
            }
            // Every branch assigns a string, which the cast in ToString depends on.
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(false) ? parameter : Binding.TargetUpdatedEvent;
        }

        #endregion

    }
}
