using System;
using System.Windows;
using System.Windows.Interop;

namespace Lib.Common.Helper
{
    /// <summary>
    /// WindowChrome does a better job with resize of Maximum/Minimum size.
    /// You may use WindowChrome instead of this class.
    /// Add:
    /// <windowChrome:WindowChrome.WindowChrome> <windowChrome:WindowChrome CaptionHeight="28"/> </windowChrome:WindowChrome.WindowChrome>
    /// to your WPF window.
    /// </summary>
    public class WindowResize : IDisposable
    {
        #region Private Members

        private const int WM_NCHITTEST = 0x0084;
        private Point mousePoint;
        private Window _currentWindow;
        /// <summary>
        /// Corner grab size in device-independent units; bThickness is the edge grab size.
        /// </summary>
        private readonly int agWidth = 12;
        private readonly int bThickness = 4;

        #endregion


        #region Constructor
        public WindowResize(Window window)
        {
            _currentWindow = window;
            _currentWindow.SourceInitialized += CurrentWindowSourceInitialized;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The window handle exists only after SourceInitialized, so the hook is added here rather
        /// than in the constructor.
        /// </summary>
        void CurrentWindowSourceInitialized(object sender, EventArgs e)
        {
            HwndSource hs = PresentationSource.FromVisual(_currentWindow) as HwndSource;
            if (hs != null)
                hs.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Resizing is turned off while the window is maximized or minimized.
            if (_currentWindow.WindowState == WindowState.Maximized || _currentWindow.WindowState == WindowState.Minimized)
            {
                return IntPtr.Zero;
            }

            if (msg == WM_NCHITTEST)
            {
                // The low and high 16 bits of lParam hold the screen X and Y. Each half is read as a
                // signed 16-bit value, so negative coordinates on a monitor left of or above the
                // primary one stay negative.
                mousePoint.X = (short)(lParam.ToInt32() & 0xffff);
                mousePoint.Y = (short)(lParam.ToInt32() >> 16);

                HwndSource source = HwndSource.FromHwnd(hwnd);
                if (source != null && source.CompositionTarget != null)
                    mousePoint = source.CompositionTarget.TransformFromDevice.Transform(mousePoint);

                // Corners are checked before edges, so the corner zones win where they overlap the
                // edge strips. The point is converted from screen pixels to DIPs so it matches the
                // window's position and size.
                if (mousePoint.Y - _currentWindow.Top <= agWidth && mousePoint.X - _currentWindow.Left <= agWidth)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTTOPLEFT);
                }

                if (_currentWindow.ActualHeight + _currentWindow.Top - mousePoint.Y <= agWidth && mousePoint.X - _currentWindow.Left <= agWidth)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTBOTTOMLEFT);
                }

                if (mousePoint.Y - _currentWindow.Top <= agWidth && _currentWindow.ActualWidth + _currentWindow.Left - mousePoint.X <= agWidth)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTTOPRIGHT);
                }

                if (_currentWindow.ActualWidth + _currentWindow.Left - mousePoint.X <= agWidth && _currentWindow.ActualHeight + _currentWindow.Top - mousePoint.Y <= agWidth)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTBOTTOMRIGHT);
                }

                if (mousePoint.X - _currentWindow.Left <= bThickness)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTLEFT);
                }

                if (_currentWindow.ActualWidth + _currentWindow.Left - mousePoint.X <= bThickness)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTRIGHT);
                }

                if (mousePoint.Y - _currentWindow.Top <= bThickness)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTTOP);
                }

                if (_currentWindow.ActualHeight + _currentWindow.Top - mousePoint.Y <= bThickness)
                {
                    handled = true;
                    return new IntPtr((int)HitTest.HTBOTTOM);
                }

                // Returning zero without setting handled lets the default hit testing run.
                return IntPtr.Zero;
            }
            else
            {
                return IntPtr.Zero;
            }
        }
        #endregion

        #region Public Methods

        public void Dispose()
        {
            // Unhooks so the window no longer calls into this object, and is a no-op on later
            // calls.
            if (_currentWindow != null)
            {
                _currentWindow.SourceInitialized -= CurrentWindowSourceInitialized;
                HwndSource hs = PresentationSource.FromVisual(_currentWindow) as HwndSource;
                if (hs != null)
                    hs.RemoveHook(WndProc);
                _currentWindow = null;
            }
        }
        #endregion

        /// <summary>
        /// Values are the Win32 WM_NCHITTEST results; returning one of them makes Windows treat the
        /// point as that part of the frame.
        /// </summary>
        public enum HitTest
        {
            HTERROR = -2,
            HTTRANSPARENT = -1,
            HTNOWHERE = 0,
            HTCLIENT = 1,
            HTCAPTION = 2,
            HTSYSMENU = 3,
            HTGROWBOX = 4,
            HTSIZE = HTGROWBOX,
            HTMENU = 5,
            HTHSCROLL = 6,
            HTVSCROLL = 7,
            HTMINBUTTON = 8,
            HTMAXBUTTON = 9,
            HTLEFT = 10,
            HTRIGHT = 11,
            HTTOP = 12,
            HTTOPLEFT = 13,
            HTTOPRIGHT = 14,
            HTBOTTOM = 15,
            HTBOTTOMLEFT = 16,
            HTBOTTOMRIGHT = 17,
            HTBORDER = 18,
            HTREDUCE = HTMINBUTTON,
            HTZOOM = HTMAXBUTTON,
            HTSIZEFIRST = HTLEFT,
            HTSIZELAST = HTBOTTOMRIGHT,
            HTOBJECT = 19,
            HTCLOSE = 20,
            HTHELP = 21
        }
    }
}
