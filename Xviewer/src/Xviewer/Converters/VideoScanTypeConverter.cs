/*
 * Turns a VideoScanTypeEnum into "Interlaced" or "Progressive". Unknown and any unlisted value
 * give empty text. A static ToString calls one shared instance so code and bindings show the same
 * word.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoScanTypeConverter : IValueConverter
    {
        /// <summary>
        /// Stateless shared instance used by the static ToString.
        /// </summary>
        private static VideoScanTypeConverter instance = new VideoScanTypeConverter();
        public static string ToString(VideoScanTypeEnum val)
        {
            return instance.Convert(val, null, null, null) as string;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toString = "";
            // The value must be a boxed VideoScanTypeEnum; unboxing throws for null or other
            // types.
            var val = (VideoScanTypeEnum)value;

            switch (val)
            {
                case VideoScanTypeEnum.Interlaced:
                    toString = "Interlaced";
                    break;
                case VideoScanTypeEnum.Progressive:
                    toString = "Progressive";
                    break;
                case VideoScanTypeEnum.Unknown:
                    toString = "";
                    break;
                default:
                    break;
            }

            return toString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(false) ? parameter : Binding.TargetUpdatedEvent;
        }
    }
}
