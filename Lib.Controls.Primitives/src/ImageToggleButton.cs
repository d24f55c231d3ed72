/*
 * ToggleButton that carries two image sources, ImageNormal and ImageSelected, along with IsRect
 * and Stretch. All four are dependency properties with no logic of their own, read by templates
 * together with ToggleButton's IsChecked. The static constructor keys the default style to
 * ImageToggleButton.
 */
using System.Windows;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
        public class ImageToggleButton : System.Windows.Controls.Primitives.ToggleButton
        {
            /// <summary>
            /// Registered for this type alone, so it is a different property from BaseButton's
            /// IsRect, even though the name and the default of true match.
            /// </summary>
            public static readonly DependencyProperty IsRectProperty = DependencyProperty.Register("IsRect",
                typeof(bool), typeof(ImageToggleButton), new PropertyMetadata(true));

            public static readonly DependencyProperty ImageNormalProperty =
                DependencyProperty.Register("ImageNormal", typeof(ImageSource), typeof(ImageToggleButton));

            public static readonly DependencyProperty ImageSelectedProperty =
                DependencyProperty.Register("ImageSelected", typeof(ImageSource), typeof(ImageToggleButton));

            /// <summary>
            /// Defaults to Stretch.Fill, unlike BaseNormalButton's StretchForImage, which is
            /// Stretch.None when unset.
            /// </summary>
            public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch",
                typeof(Stretch), typeof(ImageToggleButton), new PropertyMetadata(Stretch.Fill));

            public bool IsRect
            {
                get { return (bool) GetValue(IsRectProperty); }
                set { SetValue(IsRectProperty, value); }
            }

            public ImageSource ImageNormal
            {
                get => (ImageSource) GetValue(ImageNormalProperty);
                set => SetValue(ImageNormalProperty, value);
            }

            public ImageSource ImageSelected
            {
                get => (ImageSource) GetValue(ImageSelectedProperty);
                set => SetValue(ImageSelectedProperty, value);
            }

            public Stretch Stretch
            {
                get => (Stretch) GetValue(StretchProperty);
                set => SetValue(StretchProperty, value);
            }

            static ImageToggleButton()
            {
                DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageToggleButton),
                    new FrameworkPropertyMetadata(typeof(ImageToggleButton)));
            }
        }
}
