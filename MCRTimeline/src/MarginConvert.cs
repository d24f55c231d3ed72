/*
 * Builds a Thickness from four bound values taken in left, top, right, bottom order; conversion
 * runs one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Lib.Base;

namespace MCRTimeline
{
    /// <summary>
    /// Margin转换
    /// </summary>
    public class MarginConvert : IMultiValueConverter
    {

        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var left = values[0].ToDouble();
            var top = values[1].ToDouble();
            var right = values[2].ToDouble();
            var bottom = values[3].ToDouble();
            return new Thickness(left, top, right, bottom);
        }

        /// <summary>
        /// 从绑定的位置转换函数
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
