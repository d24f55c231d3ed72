/*
 * Extends BaseNormalButton with two more image sources, ImageMouseOver and ImagePress, both null
 * until set, and keys its default style to ImageChangeButton. The class holds no logic, so the
 * images take effect only through templates or bindings. ImageStateButton rewrites ImagePress
 * whenever its state changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class ImageChangeButton : BaseNormalButton
    {
        public static readonly DependencyProperty ImageMouseOverProperty =
            DependencyProperty.Register("ImageMouseOver", typeof(ImageSource), typeof(ImageChangeButton));

        public static readonly DependencyProperty ImagePressProperty =
            DependencyProperty.Register("ImagePress", typeof(ImageSource), typeof(ImageChangeButton));

        public ImageSource ImageMouseOver
        {
            get => (ImageSource) GetValue(ImageMouseOverProperty);
            set => SetValue(ImageMouseOverProperty, value);
        }

        public ImageSource ImagePress
        {
            get => (ImageSource) GetValue(ImagePressProperty);
            set => SetValue(ImagePressProperty, value);
        }

        static ImageChangeButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageChangeButton),
                new FrameworkPropertyMetadata(typeof(ImageChangeButton)));
        }
    }
}
