/*
 * Turns a VideoAspectRatioEnum into display text such as "4:3" or "16:9" for bindings. A static
 * ToString reuses one shared instance so code and XAML show the same text.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoAspectRatioConverter : IValueConverter
    {
        /// <summary>
        /// One stateless instance that the static ToString calls.
        /// </summary>
        private static VideoAspectRatioConverter instance = new VideoAspectRatioConverter();
        public static string ToString(VideoAspectRatioEnum val)
        {
            return instance.Convert(val, null, null, null) as string;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toString = "";
            // The value must be a boxed VideoAspectRatioEnum; the unboxing cast throws for null or
            // any other type.
            var val = (VideoAspectRatioEnum)value;

            switch (val)
            {
                case VideoAspectRatioEnum.Asp11:
                    toString = "1:1";
                    break;
                case VideoAspectRatioEnum.Asp43:
                    toString = "4:3";
                    break;
                case VideoAspectRatioEnum.Asp169:
                    toString = "16:9";
                    break;
                case VideoAspectRatioEnum.AspUnKnown:
                    toString = "";
                    break;
                // AspUnKnown and any unlisted value both give empty text.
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
