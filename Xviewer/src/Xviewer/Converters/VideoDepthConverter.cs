/*
 * Shows a bit depth as text: 8 becomes "8 bits" and 10 becomes "10 bits". A depth of 9, or any
 * other value, gives empty text.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoDepthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toString = "";
            // The value must be a boxed int, because the unboxing cast throws on null or other
            // types.
            int val = (int)value;

            switch (val)
            {
                case 8:
                    toString = "8 bits";
                    break;
                case 10:
                    toString = "10 bits";
                    break;
                case 9:
                default:
                    toString = "";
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
