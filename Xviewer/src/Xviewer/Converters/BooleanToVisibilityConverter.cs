/*
 * Maps true to Visible and false to Collapsed, while null or any non-bool value leaves the element
 * Visible. ConvertBack throws NotSupportedException, so bindings that use this converter must not
 * write back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Xsecure;

namespace Xviewer.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? val = value as bool?;

            Visibility ret = Visibility.Visible;

            if (val.HasValue)
            {
                ret = (val.Value ? Visibility.Visible : Visibility.Collapsed);
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
