using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Win32API;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace MultiCameraReview.Core.Helper
{
    public class ApplicationHelper
    {
        public static double ZoomFactor = 1;

        /// <summary>
        /// When browser-hosted, the size of the main window's content (or the window itself);
        /// otherwise the virtual screen spanning all monitors.
        /// </summary>
        public static Size ApplicationSize
        {
            get
            {
                if (BrowserInteropHelper.IsBrowserHosted)
                {
                    var browserRootControl = (Application.Current.MainWindow.Content as FrameworkElement) ?? Application.Current.MainWindow;
                    return new Size(browserRootControl.ActualWidth, browserRootControl.ActualHeight);
                }
                return new Size(SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
            }
        }

        /// <summary>
        /// The virtual-screen origin can be negative when a monitor sits left of or above the
        /// primary one.
        /// </summary>
        public static Point ApplicationLocation
        {
            get
            {
                if (BrowserInteropHelper.IsBrowserHosted)
                {
                    return new Point();
                }
                return new Point(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop);
            }
        }

        /// <summary>
        /// Null when there is no Application or when called off the UI thread, since the Windows
        /// collection may only be read on the dispatcher thread. Prefers the active window and
        /// otherwise falls back to MainWindow, which can itself be null.
        /// </summary>
        public static FrameworkElement RootVisual
        {
            get
            {
                if (Application.Current == null)
                {
                    return null;
                }

                if (Application.Current.Dispatcher.CheckAccess())
                {
                    return Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive)
                        ?? Application.Current.MainWindow;
                }
                return null;
            }
        }

        public static void ModiFyWindowStyle(System.IntPtr handle, bool isDisable)
        {
            NativeMethods.SetWindowStyle(handle, isDisable);
        }
    }
}
