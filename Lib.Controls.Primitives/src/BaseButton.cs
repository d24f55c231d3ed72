/*
 * Button subclass that adds three styling dependency properties and no behaviour of its own.
 * IsRect and IsNeedDisableStyle default to true, and Stretch defaults to Stretch.Fill. The class
 * never reads them itself, so they matter only through templates or bindings that reference them.
 * The default style key is not overridden, so the control picks up the plain Button style unless a
 * style is set explicitly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class BaseButton : Button
    {
        public static readonly DependencyProperty IsRectProperty = DependencyProperty.Register("IsRect",
            typeof(bool), typeof(BaseButton), new PropertyMetadata(true));

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch",
            typeof(Stretch), typeof(BaseButton), new PropertyMetadata(Stretch.Fill));

        public static readonly DependencyProperty IsNeedDisableStyleProperty = DependencyProperty.Register(
            "IsNeedDisableStyle", typeof(bool), typeof(BaseButton),
            new PropertyMetadata(true));

        public bool IsRect
        {
            get { return (bool) GetValue(IsRectProperty); }
            set { SetValue(IsRectProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch) GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        public bool IsNeedDisableStyle
        {
            get { return (bool) GetValue(IsNeedDisableStyleProperty); }
            set { SetValue(IsNeedDisableStyleProperty, value); }
        }
    }
}
