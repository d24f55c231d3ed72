using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.Controls.Convertor
{
    /// <summary>
    /// A running process shows white, any other status red.
    /// </summary>
    public class ProcessStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ProcessStatus && (ProcessStatus)value == ProcessStatus.RUNNING ? Colors.White : Colors.Red;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
