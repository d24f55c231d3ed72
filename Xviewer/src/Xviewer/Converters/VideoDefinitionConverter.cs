/*
 * Turns a VideoDefinitionEnum into a label such as "SD 625", "HD 1080" or "PROXY". DefUnknown and
 * any unlisted value give empty text. A static ToString calls one shared instance so code and
 * bindings produce the same label.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;

    internal class VideoDefinitionConverter : IValueConverter
    {
        /// <summary>
        /// Stateless shared instance used by the static ToString.
        /// </summary>
        private static VideoDefinitionConverter instance = new VideoDefinitionConverter();
        public static string ToString(VideoDefinitionEnum val)
        {
            return instance.Convert(val, null, null, null) as string;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toString = "";
            // The value must be a boxed VideoDefinitionEnum; the unboxing cast throws for null or
            // other types.
            var val = (VideoDefinitionEnum)value;
            switch (val)
            {
                case VideoDefinitionEnum.Def525:
                    toString = "SD 525";
                    break;
                case VideoDefinitionEnum.Def625:
                    toString = "SD 625";
                    break;
                case VideoDefinitionEnum.Def720:
                    toString = "HD 720";
                    break;
                case VideoDefinitionEnum.Def1080:
                    toString = "HD 1080";
                    break;
                case VideoDefinitionEnum.DefProxy:
                    toString = "PROXY";
                    break;
                case VideoDefinitionEnum.DefUnknown:
                    toString = "";
                    break;
                default:
                    break;
            }

            return toString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(false) ? parameter : Binding.TargetUpdatedEvent;
        }
    }
}
