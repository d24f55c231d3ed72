using System.Windows;

namespace Xviewer.Views
{
    /// <summary>
    /// The main window when the video is not full screen.
    /// </summary>
    public partial class NotFullScreen : Window
    {
        public NotFullScreen()
        {
            InitializeComponent();
        }
    }
}
