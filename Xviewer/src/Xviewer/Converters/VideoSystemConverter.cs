/*
 * Maps a VideoSystemEnum to display text. With the parameter "Std" it gives the family, "PAL 50Hz"
 * or "NTSC 60Hz". Otherwise it gives a frame rate such as "23.976 fps", multiplied by the clip's
 * VideoSSMSpeed when that is above 1. A static ToString builds the two-element array of controller
 * and value for one shared instance. A malformed array or a missing controller yields null instead
 * of text.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoSystemConverter : IMultiValueConverter
    {
        private static VideoSystemConverter instance = new VideoSystemConverter();
        public static string ToString(IPlayerController playerController, VideoSystemEnum value, string parameter)
        {
            return instance.Convert(new object[] { playerController, value }, null, parameter, null) as string;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return null;
            }

            var iPlayerController = values[0] as IPlayerController;
            if (iPlayerController == null)
            {
                return null;
            }
            
            var value = values[1];
            
            string toString = "";
            // The family text is chosen only when the parameter is the string "Std"; a non-string
            // parameter makes the cast throw.
            var std = parameter != null && (string)parameter == "Std";

            switch ((VideoSystemEnum)value)
            {
                case VideoSystemEnum.SystemUnknown:
                    toString = "";
                    break;
                case VideoSystemEnum.Pal2398:
                    toString = std ? "PAL 50Hz" : "23.976 fps";
                    break;
                case VideoSystemEnum.Pal24:
                    toString = std ? "PAL 50Hz" : "24 fps";
                    break;
                case VideoSystemEnum.Pal25:
                    toString = std ? "PAL 50Hz" : "25 fps";
                    break;
                case VideoSystemEnum.Ntsc2997:
                    toString = std ? "NTSC 60Hz" : "29.97 fps";
                    break;
                case VideoSystemEnum.Ntsc30:
                    toString = std ? "NTSC 60Hz" : "30 fps";
                    break;
                case VideoSystemEnum.PalP50:
                    toString = std ? "PAL 50Hz" : "50 fps";
                    break;
                case VideoSystemEnum.NtscP5994:
                    toString = std ? "NTSC 60Hz" : "59.94 fps";
                    break;
                case VideoSystemEnum.NtscP60:
                    toString = std ? "NTSC 60Hz" : "60 fps";
                    break;
            }

            // Each rate label is "number fps", so the first space-separated token is the number.
            // For example, 25 fps with speed 3 gives 75 with no fraction, so the text is "75 fps".
            // 29.97 fps with speed 2 gives 59.94, whose fraction is above 0.01, so two decimals
            // are kept.
            if (!std && !string.IsNullOrEmpty(toString) && (iPlayerController.MediaDescription.VideoSSMSpeed > 1))
            {
                string[] tokens = toString.Split(' ');
                // InvariantCulture lets labels like "29.97" parse with a dot regardless of the
                // user's locale.
                double fpsDouble = System.Convert.ToDouble(tokens[0], CultureInfo.InvariantCulture);
                fpsDouble *= iPlayerController.MediaDescription.VideoSSMSpeed;
                var decPart = fpsDouble - (int)(fpsDouble);
                if (decPart > 0.01)
                {
                    toString = string.Format("{0:###.00} fps", fpsDouble);
                }
                else
                {
                    toString = string.Format("{0} fps", fpsDouble);
                }
            }
            return toString;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new[] { Binding.DoNothing, value.Equals(false) ? parameter : Binding.TargetUpdatedEvent };
        }
    }
}
