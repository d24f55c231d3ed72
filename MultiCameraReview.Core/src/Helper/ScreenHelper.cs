using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;
using Forms = System.Windows.Forms;

namespace MultiCameraReview.Core.Helper
{
    public static class ScreenHelper
    {
        private static Forms.Screen _currentScreen;
        /// <summary>
        /// The handler on this static event is never removed, so it stays subscribed for the
        /// process lifetime. Display changes are forwarded as DisplaySettingsMessage.
        /// </summary>
        static ScreenHelper()
        {
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
        }

        private static void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            MessageSender.SendMessage<DisplaySettingsMessage>();
        }

        /// <summary>
        /// Recomputed on every access from the main window's handle, so MainWindow must exist. The
        /// result is the screen holding the largest part of the window.
        /// </summary>
        private static Forms.Screen CurrentScreen
        {
            get
            {
                 _currentScreen = Forms.Screen.FromHandle((new WindowInteropHelper(Application.Current.MainWindow)).Handle);
                 return _currentScreen;
            }
        }

        /// <summary>
        /// With two or more monitors, the first screen in AllScreens order that is not the current
        /// one. With one monitor, the current screen.
        /// </summary>
        public static Forms.Screen SecondScreen
        {
            get
            {
                if (IsMultiScreen)
                {
                    return Forms.Screen.AllScreens.ToList().FirstOrDefault(o => !o.Equals(CurrentScreen));
                }
                return CurrentScreen;
            }
        }
        private static bool IsMultiScreen => Forms.Screen.AllScreens.Length >= 2;


        /// <summary>
        /// On a non-primary screen, moves a left offset onto that screen by the primary width.
        /// Example: primary 1920 wide, secondary at x 1920..3840, left 400: 400-1920 = -1520
        /// misses, so 400+1920 = 2320. Containment is tested at y = 0. If the working area does not
        /// include y = 0, the result is always left + primary width.
        /// </summary>
        private static double FixExternalScreenWidth(double left)
        {
            var tempLeft = (int)left;
            if (!CurrentScreen.Primary)
            {
                if (!CurrentScreen.WorkingArea.Contains(tempLeft, 0))
                {
                    tempLeft -= Forms.Screen.PrimaryScreen.WorkingArea.Width;
                }
                if (!CurrentScreen.WorkingArea.Contains(tempLeft, 0))
                {
                    tempLeft = (int)left;
                    tempLeft += Forms.Screen.PrimaryScreen.WorkingArea.Width;
                }
            }
            return tempLeft;
        }
        /// <summary>
        /// Uses Bounds.Y, not WorkingArea.Y. The primary screen is unchanged.
        /// </summary>
        private static double FixExternalScreenHeight(double heitght)
        {

            if (!CurrentScreen.Primary)
            {
                heitght += CurrentScreen.Bounds.Y;
            }
            return heitght;
        }

        private static double FixScreenWidth(double tmpValue)
        {
            if (tmpValue > CurrentScreen.WorkingArea.Width)
            {
                tmpValue = CurrentScreen.WorkingArea.Width;
            }
            return tmpValue;
        }
        /// <summary>
        /// Clamps a height, not a top position.
        /// </summary>
        private static double FixScreenTop(double tmpValue)
        {
            if (tmpValue > CurrentScreen.WorkingArea.Height)
            {
                tmpValue = CurrentScreen.WorkingArea.Height;
            }
            return tmpValue;
        }

        /// <summary>
        /// Sizes are clamped and assigned before the offsets, which use the clamped values.
        /// Example: working area 1920x1040, request 1280x1024: left (1920-1280)/2 = 320, top
        /// (1040-1024)/2 = 8.
        /// </summary>
        public static void CenterWindow(double width, double height)
        {
            var windowWidth = FixScreenWidth(width);
            var windowHeight = FixScreenTop(height);
            Application.Current.MainWindow.Width = windowWidth;
            Application.Current.MainWindow.Height = windowHeight;
            Application.Current.MainWindow.Left = FixExternalScreenWidth((CurrentScreen.WorkingArea.Width - windowWidth) / 2);
            Application.Current.MainWindow.Top = FixExternalScreenHeight((CurrentScreen.WorkingArea.Height - windowHeight) / 2);
        }

        /// <summary>
        /// Centering uses window.Width and window.Height, so both must be set explicitly; unset
        /// they are NaN.
        /// </summary>
        public static void SendToSecondScreen(Window window)
        {
            if (IsMultiScreen)
            {
                window.Left = SecondScreen.WorkingArea.Left +(SecondScreen.WorkingArea.Width - window.Width) / 2;
                window.Top = SecondScreen.WorkingArea.Top + (SecondScreen.WorkingArea.Height - window.Height) / 2;
                return;
            }
            // With one monitor only Left changes. Example: main Left 100, Width 1280 gives
            // 100+640+10 = 750.
            window.Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.Width / 2 + 10;
        }
    }
}
