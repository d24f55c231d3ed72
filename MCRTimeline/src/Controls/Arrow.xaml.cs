/*
 * A user control that shows one of two arrow grids, LeftGrid or RightGrid, chosen by its Direction
 * dependency property. Setting Direction triggers a static change callback that makes the chosen
 * grid visible and collapses the other.
 */
using System.Windows;
using System.Windows.Controls;

namespace MCRTimeline.Controls
{
    /// <summary>
    /// Interaction logic for Arrow.xaml
    /// </summary>
    public partial class Arrow : UserControl
    {
        #region Nested Declerations/Enums

        /// <summary>
        /// Left has value 0, so it is also what Direction returns before anything has been set.
        /// </summary>
        public enum ArrowDirection
        {
            Left = 0,
            Right = 1
        }

        #endregion Nested Declerations/Enums

        #region Events/Delegates

        /// <summary>
        /// WPF runs the change callback only when the value actually changes, so assigning Left
        /// while Direction is still at its default leaves the grids as the XAML sets them.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register("Direction", typeof(ArrowDirection), typeof(Arrow), new PropertyMetadata(DirectionChangedCallback));

        #endregion Events/Delegates

        #region Construction

        public Arrow()
        {
            InitializeComponent();
            
        }        

        #endregion Construction

        #region Properties

        public ArrowDirection Direction
        {
            get { return (ArrowDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        #endregion Properties

        #region Events/Delegates

        /// <summary>
        /// Only Left is tested; any other value, including Right, shows RightGrid.
        /// </summary>
        public static void DirectionChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Arrow dragthumb = d as Arrow;
            // Ignores objects that are not an Arrow.
            if (dragthumb == null) { return; }
            if((ArrowDirection)e.NewValue == ArrowDirection.Left)
            {
                dragthumb.LeftGrid.Visibility = Visibility.Visible;
                dragthumb.RightGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                dragthumb.LeftGrid.Visibility = Visibility.Collapsed;
                dragthumb.RightGrid.Visibility = Visibility.Visible;
            }

        }

        #endregion Events/Delegates
    }
}
