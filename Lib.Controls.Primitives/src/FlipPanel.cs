using System.Windows;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The flip part of ReversalControl: a FlipRotation whose rotation time and axis ReversalControl
    /// names SpinTime and SpinAxis.
    /// </summary>
    public class FlipPanel : FlipRotation
    {
        public static readonly DependencyProperty SpinTimeProperty = RotationTimeProperty;

        public static readonly DependencyProperty SpinAxisProperty = RotationAxisProperty;
    }
}
