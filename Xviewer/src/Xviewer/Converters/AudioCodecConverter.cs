/*
 * Maps AudioCodecEnum values to short display names for bindings. The static ToString helper uses
 * the same mapping by calling Convert on one shared instance. Unknown, and any value not listed,
 * gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Xsecure;

using TORBETOR.SoftwarePlayer.Api.Enums;

namespace Xviewer.Converters
{
	class AudioCodecConverter : IValueConverter
	{
        #region Static Methods

        private static AudioCodecConverter instance = new AudioCodecConverter();

        public static string ToString(AudioCodecEnum val)
        {
            return (string)instance.Convert(val, null, null, null);
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string ret = "";
            // The cast requires a boxed AudioCodecEnum; a value of any other type throws
            // InvalidCastException.
            switch ((AudioCodecEnum)value)
            {
                case AudioCodecEnum.Aac: ret = "Aac"; break;
                case AudioCodecEnum.Mp3: ret = "Mp3"; break;
                case AudioCodecEnum.Mpeg: ret = "Mpeg"; break;
                case AudioCodecEnum.Pcm: ret = "Pcm"; break;
                case AudioCodecEnum.Wma: ret = "Wma"; break;
                case AudioCodecEnum.Unknown: ret = ""; break;
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, false) ? parameter : Binding.TargetUpdatedEvent;
        }

        #endregion
    }
}
