/*
 * Converts between a DateTime and text for a date picker binding, with DateTime.MinValue standing
 * for no date in both directions.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Xsecure;

namespace Xviewer.Converters
{
	class DatePickerConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (null == value)
			{
				return null;
			}

			// A non-null value must be a DateTime, or the cast throws.
			DateTime dt = (DateTime)value;

			// Universal sortable format, e.g. "2000-01-02 03:04:05Z"; the value is converted to
			// universal time first.
			return (!dt.Equals(nullDate) ? dt.ToUniversalTime().ToString("u") : null);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string val = (null == value ? string.Empty : value.ToString());

			if (!string.IsNullOrEmpty(val))
			{
				DateTime result;
				// Text that cannot be parsed is returned unchanged rather than as a DateTime.
				return DateTime.TryParse(val, out result) ? result : value;
			}

			// Empty or null text becomes DateTime.MinValue, which Convert turns back into null.
			return nullDate;
		}

		private static DateTime nullDate = DateTime.MinValue;

		#endregion
	}
}
