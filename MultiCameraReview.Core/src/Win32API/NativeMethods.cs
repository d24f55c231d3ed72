using System;
using System.Runtime.InteropServices;

namespace MultiCameraReview.Core.Win32API
{
    public static class NativeMethods
    {
        private const int GWL_STYLE = -16;
        private const int WS_DISABLED = 0x08000000;

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, WindowMessage msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Sets or clears WS_DISABLED on the window.
        /// </summary>
        public static void SetWindowStyle(IntPtr handle, bool isDisable)
        {
            var style = GetWindowLong(handle, GWL_STYLE);
            SetWindowLong(handle, GWL_STYLE, isDisable ? style | WS_DISABLED : style & ~WS_DISABLED);
        }
    }
}
