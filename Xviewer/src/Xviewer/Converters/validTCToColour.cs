/*
 * Picks a brush from a nullable bool. False gives a gray brush. True, null or a non-bool value all
 * give a default-constructed SolidColorBrush. Converting back always throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    public class validTCToColour : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast yields null for non-bool input instead of throwing, so such values fall
            // through to the default brush.
            var param = value as bool?;
            if (param.HasValue)
            {
                if (param.Value)
                {
                    return new SolidColorBrush();
                }

                return new SolidColorBrush(Colors.Gray);
            }

            return new SolidColorBrush();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
