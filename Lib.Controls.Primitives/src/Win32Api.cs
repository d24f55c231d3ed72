using System.Runtime.InteropServices;
using System.Windows;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// user32 calls the controls need.
    /// </summary>
    public static class Win32Api
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out POINT point);

        /// <summary>
        /// The mouse position in screen pixels (works while a drag holds the mouse).
        /// </summary>
        public static Point Win32GetCursorPos()
        {
            POINT point;
            GetCursorPos(out point);
            return new Point(point.X, point.Y);
        }
    }
}
