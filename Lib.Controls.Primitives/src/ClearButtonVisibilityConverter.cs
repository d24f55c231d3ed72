/*
 * Maps a bound value to Visibility: Collapsed when the value is null or its string form is empty,
 * Visible otherwise.
 */
namespace Lib.Controls.Primitives
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Lib.Base;

    public class ClearButtonVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.ToString().IsNullOrEmpty())
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: a reverse conversion yields null.
            return null;
        }
    }
}
