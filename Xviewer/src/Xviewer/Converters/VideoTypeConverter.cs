/*
 * Turns a VideoTypeEnum into "1080p" or "3D". Unknown and any unlisted value give empty text. A
 * static ToString calls one shared instance so code and bindings produce the same text.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoTypeConverter : IValueConverter
    {
        /// <summary>
        /// Stateless shared instance used by the static ToString.
        /// </summary>
        private static VideoTypeConverter instance = new VideoTypeConverter();
        public static string ToString(VideoTypeEnum val)
        {
            return instance.Convert(val, null, null, null) as string;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toString = "";
            // The value must be a boxed VideoTypeEnum; unboxing throws for null or any other type.
            var val = (VideoTypeEnum)value;

            switch (val)
            {
                case VideoTypeEnum._1080P:
                    toString = "1080p";
                    break;
                case VideoTypeEnum._3D:
                    toString = "3D";
                    break;
                case VideoTypeEnum.Unknown:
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
