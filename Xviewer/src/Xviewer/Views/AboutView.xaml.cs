/*
 * Window for the About dialog, taking its view model as DataContext before InitializeComponent so
 * bindings resolve against it from the start.
 */
using System.Windows;
using Xviewer.ViewModels;

namespace Xviewer.Views
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : Window
    {
        #region Constructor
        public AboutView(AboutViewModel aboutViewModel)
        {
            DataContext = aboutViewModel;
            InitializeComponent();
        }

        #endregion // Constructor
    }
}
