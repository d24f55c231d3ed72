/*
 * BaseButton variant that adds an ImageNormal image source, null by default, and keys its default
 * style to ImageButton. This ImageNormal is registered separately from BaseNormalButton's property
 * of the same name.
 */
using System.Windows;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class ImageButton : BaseButton
    {
        public static readonly DependencyProperty ImageNormalProperty =
            DependencyProperty.Register("ImageNormal", typeof(ImageSource), typeof(ImageButton));

        public ImageSource ImageNormal
        {
            get => (ImageSource) GetValue(ImageNormalProperty);
            set => SetValue(ImageNormalProperty, value);
        }

        static ImageButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton),
                new FrameworkPropertyMetadata(typeof(ImageButton)));
        }
    }
}
