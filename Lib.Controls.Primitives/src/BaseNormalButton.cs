/*
 * Button subclass that carries an image and its layout hints for a template: ImageNormal,
 * WidthForImage, HeightForImage and StretchForImage, each a dependency property with a thin CLR
 * wrapper. The static constructor points the default style key at this type, so WPF applies the
 * theme style keyed by BaseNormalButton rather than Button's. ImageChangeButton and its subclasses
 * build on it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class BaseNormalButton : Button
    {
        public static readonly DependencyProperty ImageNormalProperty =
            DependencyProperty.Register("ImageNormal", typeof(ImageSource), typeof(BaseNormalButton));

        /// <summary>
        /// Registered without metadata, so the value is 0.0 until set. The same holds for
        /// HeightForImage.
        /// </summary>
        public static readonly DependencyProperty WidthForImageProperty =
            DependencyProperty.Register("WidthForImage", typeof(double), typeof(BaseNormalButton));

        public static readonly DependencyProperty HeightForImageProperty =
            DependencyProperty.Register("HeightForImage", typeof(double), typeof(BaseNormalButton));

        /// <summary>
        /// No metadata here either, so the default is Stretch.None, the enum's zero value, not the
        /// Stretch.Fill that BaseButton uses.
        /// </summary>
        public static readonly DependencyProperty StretchForImageProperty =
            DependencyProperty.Register("StretchForImage", typeof(Stretch), typeof(BaseNormalButton));

        public ImageSource ImageNormal
        {
            get => (ImageSource) GetValue(ImageNormalProperty);
            set => SetValue(ImageNormalProperty, value);
        }

        public double WidthForImage
        {
            get { return (double) GetValue(WidthForImageProperty); }
            set { SetValue(WidthForImageProperty, value); }
        }

        public double HeightForImage
        {
            get { return (double) GetValue(HeightForImageProperty); }
            set { SetValue(HeightForImageProperty, value); }
        }

        public Stretch StretchForImage
        {
            get => (Stretch) GetValue(StretchForImageProperty);
            set => SetValue(StretchForImageProperty, value);
        }

        static BaseNormalButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseNormalButton),
                new FrameworkPropertyMetadata(typeof(BaseNormalButton)));
        }
    }
}
