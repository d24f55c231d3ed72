/*
 * Turns an integer nesting level into a left-only Thickness of 19 units per level, so level 2
 * gives a left margin of 38; converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Lib.Controls.Primitives
{
    public class LevelToIndentConverter : IValueConverter
    {
        private const double c_IndentSize = 19.0;

        public object Convert(object o, Type type, object parameter, CultureInfo culture)
        {
            return new Thickness((int)o * c_IndentSize, 0, 0, 0);
        }

        public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
