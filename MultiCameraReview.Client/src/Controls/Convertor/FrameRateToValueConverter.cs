using System;
using System.Globalization;
using System.Windows.Data;

namespace MultiCameraReview.Controls.Convertor
{
    /// <summary>
    /// Shows a measured frame rate; a negative rate (not measured) shows as "N/A".
    /// </summary>
    public class FrameRateToValueConverter : IValueConverter
    {
        private const string NotAvailable = "N/A";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int && (int)value < 0)
            {
                return NotAvailable;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
