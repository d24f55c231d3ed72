/*
 * Window whose only job is to show an error message box: given a message, it makes itself a
 * zero-size, borderless, transparent window kept off the taskbar and, once loaded, shows the
 * message in a modal box.
 */
using TORBETOR.Controls;
using System;
using Xviewer.ViewModels;
using System.Windows;
using System.Windows.Media;

namespace Xviewer.Views
{
    /// <summary>
    /// Interaction logic for MoreThanFourInstances.xaml
    /// </summary>
    public partial class MoreThanFourInstances : Window
    {
        private string _message;

        /// <summary>
        /// This constructor sets no message, DataContext or Loaded handler.
        /// </summary>
        public MoreThanFourInstances()
        {
            InitializeComponent();
        }

        public MoreThanFourInstances(String message)
        {
            _message = message;
            InitializeComponent();

            DataContext = new MoreThanFourInstancesViewModel(message);
            Loaded += MyWindow_Loaded;

            // Zero size and a transparent background keep the window itself invisible, so only the
            // box shows.
            Height = 0;
            Width = 0;
            double width = SystemParameters.PrimaryScreenWidth;
            double height = SystemParameters.PrimaryScreenHeight;
            // On a 1920×1080 primary screen this gives Top 440 and Left 960.
            Top = height/2 - 100;
            Left = width/2;
            WindowStartupLocation = WindowStartupLocation.Manual;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Background = Brushes.Transparent;
            // WPF allows transparency only with WindowStyle None and before the window is shown,
            // which is why it is set here with the style.
            AllowsTransparency = true;
        }

        private void MyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            TORBETOR.Controls.MessageBox.Show(_message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
