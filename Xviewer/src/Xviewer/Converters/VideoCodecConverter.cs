/*
 * Turns a codec enumeration value into a fixed display label through a single switch, for use
 * either as a WPF value converter or, through the static ToString helper, from ordinary code. Both
 * paths end in the same Convert method, so changing a label there changes it for every caller. The
 * class keeps no state, which is why one shared object is enough. No method maps a label back to a
 * codec.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    /// <summary>
    /// Gives the display name for a codec. Unknown, unlisted and the listed development, Flash and
    /// Kmt codecs all give an empty string.
    /// </summary>
    internal class VideoCodecConverter : IValueConverter
    {
        /// <summary>
        /// Shared, stateless instance used only by the static ToString helper. It is created along
        /// with the class's other static fields.
        /// </summary>
        private static VideoCodecConverter instance = new VideoCodecConverter();
        /// <summary>
        /// Lets code outside bindings reuse the same labels. The binding arguments are passed as
        /// null because Convert ignores target type, parameter and culture. The as-cast never
        /// yields null, since Convert always returns a string.
        /// </summary>
        public static string ToString(VideoCodecEnum val)
        {
            return instance.Convert(val, null, null, null) as string;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts empty, so any codec that no case assigns gives an empty string rather than
            // null. This includes values outside the enumeration.
            string toString = "";
            // This is an unboxing cast, so value must be a boxed VideoCodecEnum. A null value
            // throws NullReferenceException, and a boxed value of an unrelated type, such as a
            // string, throws InvalidCastException.
            var val = (VideoCodecEnum)value;

            // Each case only sets the label and breaks. No case returns early, so the single
            // return at the end covers every path.
            switch (val)
            {
                // Labels are shown exactly as written here. The culture argument is ignored, so
                // there is no localisation.
                case VideoCodecEnum.CodecSDMJPEGStandard:
                    toString = "SD MJPEG Standard";
                    break;
                // Members of the same family each need their own case. A member added to the
                // enumeration later returns an empty label until a case is written for it.
                case VideoCodecEnum.CodecSDIMX30:
                    toString = "IMX 30";
                    break;
                case VideoCodecEnum.CodecSDIMX40:
                    toString = "IMX 40";
                    break;
                case VideoCodecEnum.CodecSDIMX50:
                    toString = "IMX 50";
                    break;
                case VideoCodecEnum.CodecHDMJPEGEVS:
                    toString = "HD MJPEG TORBETOR";
                    break;
                case VideoCodecEnum.CodecHDMJPEGStandard:
                    toString = "HD MJPEG Standard";
                    break;
                case VideoCodecEnum.CodecSDMJPEGLowRes:
                    toString = "SD MJPEG LowRes";
                    break;
                case VideoCodecEnum.CodecHDAvidDNxHD8bitLow:
                    toString = "Avid DNxHD 8b Low";
                    break;
                case VideoCodecEnum.CodecHDAvidDNxHD8bitHigh:
                    toString = "Avid DNxHD 8b High";
                    break;
                case VideoCodecEnum.CodecHDAvidDNxHD10bitHigh:
                    toString = "Avid DNxHD 10b High";
                    break;
                case VideoCodecEnum.CodecSDMPEG2Intra:
                    toString = "SD MPEG2 Intra";
                    break;
                case VideoCodecEnum.CodecSDMPEG2LongGop:
                    toString = "SD MPEG2 LongGop";
                    break;
                case VideoCodecEnum.CodecHDMPEG2Intra:
                    toString = "HD MPEG2 Intra";
                    break;
                case VideoCodecEnum.CodecHDMJPEG4bandes:
                    toString = "HD MJPEG 4 bandes";
                    break;
                case VideoCodecEnum.CodecHDAppleProRes422:
                    toString = "Apple ProRes 422";
                    break;
                case VideoCodecEnum.CodecHDAppleProRes422HQ:
                    toString = "Apple ProRes 422 HQ";
                    break;
                case VideoCodecEnum.CodecHDAppleProRes422LT:
                    toString = "Apple ProRes 422 LT";
                    break;
                case VideoCodecEnum.CodecSDDV:
                    toString = "DV";
                    break;
                case VideoCodecEnum.CodecSDDVCPRO:
                    toString = "DVCPRO";
                    break;
                case VideoCodecEnum.CodecSDDVCPRO50:
                    toString = "DVCPRO50";
                    break;
                case VideoCodecEnum.CodecSDDVCPROHD:
                    toString = "DVCPRO HD";
                    break;
                case VideoCodecEnum.CodecHDAVCIntra50:
                    toString = "AVC Intra 50";
                    break;
                case VideoCodecEnum.CodecHDAVCIntra100:
                    toString = "AVC Intra 100";
                    break;
                case VideoCodecEnum.CodecHDXdcamHD422_420:
                    toString = "XDCAM HD 422 and 420";
                    break;
                case VideoCodecEnum.CodecXdcamEX:
                    toString = "XDCAM EX";
                    break;
                case VideoCodecEnum.CodecMpeg1:
                    toString = "MPEG1";
                    break;
                case VideoCodecEnum.CodecSDMPEG2:
                    toString = "SD MPEG2";
                    break;
                case VideoCodecEnum.CodecHDMPEG2:
                    toString = "HD MPEG2";
                    break;
                case VideoCodecEnum.CodecWindowsMedia:
                    toString = "Windows Media";
                    break;
                case VideoCodecEnum.CodecXdcamProxy:
                    toString = "XDCAM Proxy";
                    break;
                case VideoCodecEnum.CodecP2Proxy:
                    toString = "P2 Proxy";
                    break;
                case VideoCodecEnum.CodecH264AVC:
                    toString = "H264 AVC";
                    break;
                case VideoCodecEnum.CodecMPeg4:
                    toString = "MPEG4";
                    break;
                case VideoCodecEnum.CodecBMP:
                    toString = "Bitmap Picture";
                    break;
                case VideoCodecEnum.CodecJPEG:
                    toString = "Jpeg Picture";
                    break;
                case VideoCodecEnum.CodecTGA:
                    toString = "TGA Picture";
                    break;
                case VideoCodecEnum.CodecTGAWithAlpha:
                    toString = "TGA with alpha Picture";
                    break;
                case VideoCodecEnum.CodecTIFF:
                    toString = "TIFF Picture";
                    break;
                case VideoCodecEnum.CodecTIFFWithAlpha:
                    toString = "TIFF with alpha Picture";
                    break;
                case VideoCodecEnum.CodecPNG:
                    toString = "PNG Picture";
                    break;
                case VideoCodecEnum.CodecPNGWithAlpha:
                    toString = "PNG with alpha Picture";
                    break;
                case VideoCodecEnum.CodecKm:
                    toString = "KM";
                    break;
                // Case order does not change the result, because each case matches one exact
                // value. That is why this ProRes entry can sit apart from the other ProRes cases.
                case VideoCodecEnum.CodecHDAppleProRes422Proxy:
                    toString = "Apple ProRes 422 Proxy";
                    break;
                case VideoCodecEnum.CodecXAVCIntra50:
                    toString = "XAVC Intra 50";
                    break;
                case VideoCodecEnum.CodecXAVCIntra100:
                    toString = "XAVC Intra 100";
                    break;
                case VideoCodecEnum.CodecAVCLongGopClass6:
                    toString = "AVC LongGop Class 6";
                    break;
                case VideoCodecEnum.CodecAVCLongGopClass12:
                    toString = "AVC LongGop Class 12";
                    break;
                case VideoCodecEnum.CodecAVCLongGopClass25:
                    toString = "AVC LongGop Class 25";
                    break;
                case VideoCodecEnum.CodecAVCLongGopClass50:
                    toString = "AVC LongGop Class 50";
                    break;
                // The unknown codec has its own case but gets the same empty label as the default.
                // The UI therefore shows a blank rather than a word.
                case VideoCodecEnum.CodecUnkwown:
                    toString = "";
                    break;
                // These codecs have no label and deliberately fall through to an empty string.
                case VideoCodecEnum.CodecSDDVdevelopment:
                case VideoCodecEnum.CodecHDDVdevelopment:
                case VideoCodecEnum.CodecSDIMX:
                case VideoCodecEnum.CodecHDIMX:
                case VideoCodecEnum.CodecFlashProres:
                case VideoCodecEnum.CodecFlashUncompressed:
                case VideoCodecEnum.CodecFlashCinePak:
                case VideoCodecEnum.CodecFlashSOREN:
                case VideoCodecEnum.CodecFlashSpark:
                case VideoCodecEnum.CodecFlashSParck:
                case VideoCodecEnum.CodecFlashH264:
                case VideoCodecEnum.CodecFlashWMV3:
                case VideoCodecEnum.CodecFlashWMV2:
                case VideoCodecEnum.CodecFlashWMV1:
                case VideoCodecEnum.CodecFlashMPEG4:
                case VideoCodecEnum.CodecFlashMPEG1:
                case VideoCodecEnum.CodecFlashH263:
                case VideoCodecEnum.CodecFlashH264pro:
                case VideoCodecEnum.CodecFlashMJPEG:
                case VideoCodecEnum.CodecFlashG2M2:
                case VideoCodecEnum.CodecFlashG2M3:
                case VideoCodecEnum.CodecFlashG2M4:
                case VideoCodecEnum.CodecFlashVP6:
                case VideoCodecEnum.CodecFlashVP8:
                case VideoCodecEnum.CodecKmt:
                    break;
                // Numbers cast into the enumeration that match no member also end here and keep
                // the empty label.
                default:
                    break;
            }

            // Always a non-null string, which the static helper's as-cast relies on.
            return toString;
        }

        /// <summary>
        /// value is dereferenced through Equals, so a null value throws NullReferenceException.
        /// Only a boxed bool false counts as false. A string "False" or any other object gives
        /// TargetUpdatedEvent.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse mapping. False returns the parameter, and anything else returns
            // the TargetUpdated event object.
            return value.Equals(false) ? parameter : Binding.TargetUpdatedEvent;
        }
    }
}
