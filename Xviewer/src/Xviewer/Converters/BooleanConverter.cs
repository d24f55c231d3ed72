/*
 * Turns a bound bool into the text "True" or "False"; null or any non-bool value gives "False".
 * Converting back is not supported and throws, so bindings must be one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Xsecure;

namespace Xviewer.Converters
{
    public class BooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? val = value as bool?;
            string ret = "False";
            if (val.HasValue)
            {
                ret = (val.Value ? "True" : "False");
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
