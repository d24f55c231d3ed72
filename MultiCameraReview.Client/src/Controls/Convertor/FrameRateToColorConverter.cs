using System;
using System.Globalization;
using System.Windows.Data;
using Lib.Common.Enum;

namespace MultiCameraReview.Controls.Convertor
{
    /// <summary>
    /// Values: the measured frame rate and the FrameRate of the server. At the nominal rate (one
    /// frame of tolerance) the status is Valid, down to half of it Warning, below that Error.
    /// </summary>
    public class FrameRateToColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is int) || !(values[1] is FrameRate))
            {
                return FrameRateStatus.None;
            }

            var measuredRate = (int)values[0];
            var nominalRate = (FrameRate)values[1] == FrameRate.PAL ? 25 : 30;
            if (measuredRate >= nominalRate - 1)
            {
                return FrameRateStatus.Valid;
            }
            return measuredRate >= nominalRate / 2 ? FrameRateStatus.Warning : FrameRateStatus.Error;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
