/*
 * Fixed-size, screen-centred base window whose ShowDialog returns true only after OkToCloseWindow
 * closes it; any other close leaves BackResult false.
 */
using System.Windows;

namespace Lib.Controls
{
    public class WindowResultBase : Window
    {
        public WindowResultBase()
        {
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        protected virtual void OkToCloseWindow()
        {
            BackResult = true;
            Close();
        }
        protected virtual void CancelToCloseWindow()
        {
            BackResult = false;
            Close();
        }
        /// <summary>
        /// Hides Window.ShowDialog; calls made through a Window reference still get the nullable
        /// base result.
        /// </summary>
        public bool ShowDialog()
        {
            base.ShowDialog();
            return BackResult;
        }
        private bool BackResult { get; set; }
    }
}
