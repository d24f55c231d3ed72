using System.Windows;
using System.Windows.Controls;
using Xviewer.ViewModels;

namespace TORBETOR.Player.WPF
{
    /// <summary>
    /// The player view of Xviewer's main window (named XviewerPlayer there).
    /// </summary>
    public partial class XviewerPlayer : UserControl
    {
        public XviewerPlayer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives the view model the size of the video at scale 1, which its zoom and fit divide by.
        /// </summary>
        private void VideoViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var vm = DataContext as ViewModel;
            if (vm == null) return;
            vm.VideoViewSizeX = e.NewSize.Width;
            vm.VideoViewSizeY = e.NewSize.Height;
        }
    }
}
