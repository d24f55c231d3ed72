/*
 * Gives TabControl's tab behaviour its own theme style by keying the default style to this
 * subclass.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lib.Controls.Primitives
{
    public class TabSlidingControl : TabControl
    {
        static TabSlidingControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabSlidingControl), new FrameworkPropertyMetadata(typeof(TabSlidingControl)));
        }
    }
}
