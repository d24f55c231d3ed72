/*
 * Shows a nonzero integer bit rate with an " Mbps" suffix, for example 50 as "50 Mbps". Zero is
 * shown as empty text, and converting back always yields 0.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoBitRateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toString = "";
            // The value must be a boxed int; null or any other type throws on unboxing.
            var val = (int)value;

            if (val == 0)
            {
                return "";
            }

            toString = val.ToString() + " Mbps";

            return toString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
