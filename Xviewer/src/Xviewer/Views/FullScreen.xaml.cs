/*
 * Full-screen window that shows its view model's navigation panel while the mouse moves and hides
 * it once the mouse has been still for two seconds.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Xviewer.ViewModels;

namespace Xviewer.Views
{
    public partial class FullScreen : Window
    {
        private readonly DispatcherTimer _peekTimer = new DispatcherTimer();

        public FullScreen()
        {
            InitializeComponent();

            _peekTimer = new DispatcherTimer();
            _peekTimer.Tick += TimerTick;
            _peekTimer.Interval = new System.TimeSpan(0, 0, 0, 2);
            _peekTimer.Start();
        }

        /// <summary>
        /// The timer keeps ticking every two seconds, hiding the panel again on each tick.
        /// </summary>
        private void TimerTick(object sender, System.EventArgs e)
        {
            var vm = DataContext as PlayerNavigationViewModel;
            if (vm != null) vm.ShowNavigationPanel = false;
        }

        private void PreviewMouseMoveCommand(object sender, MouseEventArgs e)
        {
            // Stop then Start restarts the two-second countdown from zero.
            _peekTimer.Stop();
            _peekTimer.Start();

            var vm = DataContext as PlayerNavigationViewModel;
            if (vm != null) vm.ShowNavigationPanel = true;
        }
    }
}
