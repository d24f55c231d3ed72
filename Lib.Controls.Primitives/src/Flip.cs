/*
 * Declares a two-sided control on top of Rotation: Front and Back element properties and a
 * FrontVisible flag that starts true. It holds no behavior of its own.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public class Flip : Rotation
    {
        #region Dependency properties

        /// <summary>
        /// These are registered with Flip as the owner type, so they are separate properties from
        /// Cube's Front and Back of the same name.
        /// </summary>
        public static readonly DependencyProperty FrontProperty =
                            DependencyProperty.Register("Front",
                            typeof(FrameworkElement), typeof(Flip));

        public static readonly DependencyProperty BackProperty =
                            DependencyProperty.Register("Back",
                            typeof(FrameworkElement), typeof(Flip));

        public static readonly DependencyProperty FrontVisibleProperty =
                            DependencyProperty.Register("FrontVisible",
                            typeof(bool), typeof(Flip),
                            new PropertyMetadata(true));

        #endregion

        #region Dependency properties wrapper

        public FrameworkElement Front
        {
            get { return (FrameworkElement)GetValue(FrontProperty); }
            set { SetValue(FrontProperty, value); }
        }

        public FrameworkElement Back
        {
            get { return (FrameworkElement)GetValue(BackProperty); }
            set { SetValue(BackProperty, value); }
        }

        public bool FrontVisible
        {
            get { return (bool)GetValue(FrontVisibleProperty); }
            set { SetValue(FrontVisibleProperty, value); }
        }

        #endregion
    }
}
