/*
 * Base class for controls that show one of six faces: it declares Front, Top, Back, Bottom, Left
 * and Right as FrameworkElement properties, plus CubeModeVisible to name the face in view, on top
 * of the Rotation base. It adds no behavior of its own. Derived types react to these properties by
 * overriding their metadata with change callbacks, as CubeRotation and CubeRotationControl do.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public class Cube : Rotation
    {
        #region Dependency properties

        /// <summary>
        /// The face properties are registered without metadata, so here they default to null and
        /// have no change callback; a derived type must override the metadata for its own type to
        /// react when a face is assigned.
        /// </summary>
        public static readonly DependencyProperty FrontProperty =
            DependencyProperty.Register("Front",
                typeof(FrameworkElement), typeof(Cube));

        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register("Top",
                typeof(FrameworkElement), typeof(Cube));

        public static readonly DependencyProperty BackProperty =
            DependencyProperty.Register("Back",
                typeof(FrameworkElement), typeof(Cube));

        public static readonly DependencyProperty BottomProperty =
            DependencyProperty.Register("Bottom",
                typeof(FrameworkElement), typeof(Cube));

        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register("Left",
                typeof(FrameworkElement), typeof(Cube));

        public static readonly DependencyProperty RightProperty =
            DependencyProperty.Register("Right",
                typeof(FrameworkElement), typeof(Cube));

        /// <summary>
        /// Starts at CubeMode.Front. Both derived types re-register this default when they override
        /// the metadata, so the override only adds their callbacks.
        /// </summary>
        public static readonly DependencyProperty CubeModeVisibleProperty =
            DependencyProperty.Register("CubeModeVisible",
                typeof(CubeMode), typeof(Cube),
                    new PropertyMetadata(CubeMode.Front));

        #endregion

        #region Dependency properties wrapper

        public FrameworkElement Front
        {
            get { return (FrameworkElement)GetValue(FrontProperty); }
            set { SetValue(FrontProperty, value); }
        }

        public FrameworkElement Top
        {
            get { return (FrameworkElement)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        public FrameworkElement Back
        {
            get { return (FrameworkElement)GetValue(BackProperty); }
            set { SetValue(BackProperty, value); }
        }

        public FrameworkElement Bottom
        {
            get { return (FrameworkElement)GetValue(BottomProperty); }
            set { SetValue(BottomProperty, value); }
        }

        public FrameworkElement Left
        {
            get { return (FrameworkElement)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        public FrameworkElement Right
        {
            get { return (FrameworkElement)GetValue(RightProperty); }
            set { SetValue(RightProperty, value); }
        }

        public CubeMode CubeModeVisible
        {
            get { return (CubeMode)GetValue(CubeModeVisibleProperty); }
            set { SetValue(CubeModeVisibleProperty, value); }
        }

        #endregion

        #region Constructor

        public Cube()
        {
        }

        #endregion
    }
}
