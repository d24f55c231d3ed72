/*
 * Templated control styled through its default style key. On each Loaded event it calls
 * ApplyTemplate to build its template's visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lib.Controls.Primitives
{
    public class WaitEffect : Control
    {
        static WaitEffect()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WaitEffect), new FrameworkPropertyMetadata(typeof(WaitEffect)));
        }

        public WaitEffect()
        {
            Loaded += (d, e) => ApplyTemplate();
        }
    }
}
