/*
 * Manages the application's windows and file dialogs. SwitchScreenMode toggles between the normal
 * window and a full-screen window whose type is looked up by name when the manager is constructed.
 * That window is created on the first switch and afterwards hidden and reused rather than
 * recreated. The location methods copy the normal window's bounds into AutomationServer, and the
 * COM variant does so only while COM is connected. Each file dialog opens in a remembered folder
 * or the application's base directory and returns the chosen full path, or null when cancelled.
 */
#region Using Directives
using System;
using System.Windows;
using System.Xaml;
using Xviewer.Log;
using Xviewer.ViewModels;
using System.Reflection;
using Xviewer.Models;
using System.Windows.Forms;
using System.IO;
using SerializedSettings;
using MessageBox = System.Windows.MessageBox;
#endregion // Using Directives

namespace Xviewer
{
    public class WindowManager : IWindowManager
    {
        #region Properties

        private Window _fullScreenWindow;
        private Type _fullScreen;
        private Type _notFullScreen;
        /// <summary>
        /// True while the full-screen window is showing; flipped at the end of each successful
        /// SwitchScreenMode.
        /// </summary>
        private bool _isFullScreen;

        public Window NotFullScreenWindow { get; set; }
        /// <summary>
        /// Returns the new mode, true when now full screen. NotFullScreenWindow must be set before
        /// the first switch, since its Left and Top are read. If creation yields no window, the
        /// method returns false without flipping the mode.
        /// </summary>
        public bool SwitchScreenMode(ViewModel mainViewModel, IFullNavigationViewModel navigationViewModel)
        {
            if (!_isFullScreen)
            {
                CLog.Log.AddLog("Switch to full screen");
                _leftWindowPos = NotFullScreenWindow.Left;
                _topWindowPos = NotFullScreenWindow.Top;
                if (_fullScreenWindow == null)
                {
                    _fullScreenWindow = (Window)Activator.CreateInstance(_fullScreen);
                    if (_fullScreenWindow == null)
                    {
                        return false;
                    }
                }

                // The DataContext is assigned on every switch, so a different navigation model
                // passed later replaces the earlier one.
                _fullScreenWindow.DataContext = navigationViewModel;
                _fullScreenWindow.Show();
            }
            else
            {
                CLog.Log.AddLog("Switch to window screen");
                _fullScreenWindow.Hide();
            }

            _isFullScreen = !_isFullScreen;
            return _isFullScreen;
        }

        public void ShowAboutView()
        {
            Views.AboutView aboutView = new Views.AboutView(new AboutViewModel());
            aboutView.Show();
        }

        /// <summary>
        /// Position of the normal window, recorded on each switch to full screen; both start at
        /// 100.
        /// </summary>
        private double _leftWindowPos = 100;
        private double _topWindowPos = 100;

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Both types are resolved once, by full name; GetType returns null when the assembly has
        /// no such type.
        /// </summary>
        public WindowManager()
        {
            Assembly xViewerAssembly = Assembly.GetExecutingAssembly();
            _fullScreen = xViewerAssembly.GetType("Xviewer.Views.FullScreen");
            _notFullScreen = xViewerAssembly.GetType("Xviewer.Views.NotFullScreen");
        }

        #endregion private methods

        #region Help functions

        /// <summary>
        /// Informs that the location of the NotFullScreen window has changed.
        /// </summary>
        public void LocationChanged()
        {
            if (NotFullScreenWindow != null)
            {
                // Uses the rendered ActualWidth and ActualHeight together with the window's
                // top-left corner.
                AutomationServer._mainWindowBounds = new Rect(new Point(NotFullScreenWindow.Left, NotFullScreenWindow.Top),
                          new Size(NotFullScreenWindow.ActualWidth, NotFullScreenWindow.ActualHeight));
            }
        }

        /// <summary>
        /// Informs that the location of the NotFullScreen window has changed and check if there is a com before.
        /// </summary>
        public void LocationChangedWithCom()
        {
            // In any automation server state other than UpWithComConnected the call does nothing.
            if (AutomationServer._isServerUpAndRunningLevel == AutomationServerState.UpWithComConnected)
            {
                this.LocationChanged();
            }
        }

        /// <summary>
        /// Open a file dialog for the user to select a file.
        /// The selection returned is the single absolute path.
        /// </summary>
        /// <returns></returns>
        public string OpenFileDialog()
        {
            string filePath = null;

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.CheckFileExists = true;

            {
                // Falls back to the base directory when the remembered folder is empty or no
                // longer exists; the chosen folder is not written back afterwards.
                if (UserSettings.Instance.InitialDirectoryForFiles == string.Empty || !Directory.Exists(UserSettings.Instance.InitialDirectoryForFiles))
                {
                    ofd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                }
                else
                {
                    ofd.InitialDirectory = UserSettings.Instance.InitialDirectoryForFiles;
                }
            }

            ofd.Filter = Models.Extensions.Instance.GetOpenFileDialogFilter();

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // SafeFileName holds only the name and extension, so the log omits the folder,
                // while the returned FileName is the full path.
                CLog.Log.AddLog("User opens file \"{0}\"", ofd.SafeFileName);
                filePath = ofd.FileName;
            }
            else
            {
                CLog.Log.AddLog("Open File Dialog canceled by user...");
            }

            ofd = null;

            return filePath;
        }

        /// <summary>
        /// Open a save file dialog for the user to choose a file.
        /// The selection returned is the single absolute path.
        /// </summary>
        /// <returns></returns>
        public string SaveFileDialog(string suggestedFilename)
        {
            string filePath = null;

            var osd = new SaveFileDialog();
            osd.OverwritePrompt = true;

            osd.CheckPathExists = true;
            osd.CheckFileExists = false;
            osd.ValidateNames = true;
            // With AddExtension off, the name is taken as typed, so it must already end in an
            // accepted extension to pass the FileOk check.
            osd.AddExtension = false;
            osd.DefaultExt = "";
            // Runs when the user confirms, and setting Cancel keeps the dialog open. The ending
            // check is exact, so "shot.jpg" passes while "shot.png" or "shot.JPG" is refused with
            // a warning.
            osd.FileOk += (o, args) =>
            {
                string fileName = osd.FileName;
                if (!(fileName.EndsWith(".jpeg") || fileName.EndsWith(".jpg") || fileName.EndsWith(".bmp")))
                {
                    MessageBox.Show
                        (
                            "Allowed file types are .jpeg, .jpg or .bmp",
                            "Some dialog title",
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning
                        );
                    args.Cancel = true;
                }
            };

            {
                if (UserSettings.Instance.LastDirectoryForSnapShots == string.Empty || !Directory.Exists(UserSettings.Instance.LastDirectoryForSnapShots))
                {
                    osd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                }
                else
                {
                    osd.InitialDirectory = UserSettings.Instance.LastDirectoryForSnapShots;
                }
            }

            osd.Filter = Models.Extensions.Instance.GetSaveFileDialogFilter();

            // Suggest file name to Save dialog box
            if (!string.IsNullOrEmpty(suggestedFilename))
            {
                // Some character like ';' and ':' are forbidden in filename
                osd.FileName = suggestedFilename.Replace(';', '_');
                // For example, a suggested name "cam1 12:30;05" becomes "cam1 12_30_05".
                osd.FileName = osd.FileName.Replace(':', '_');
            }

            if (osd.ShowDialog() == DialogResult.OK)
            {
                CLog.Log.AddLog("User saves file \"{0}\"", osd.FileName);
                filePath = osd.FileName;
                // Remembers the chosen folder so the next save dialog opens there.
                UserSettings.Instance.LastDirectoryForSnapShots = System.IO.Path.GetDirectoryName(filePath);
            }
            else
            {
                CLog.Log.AddLog("Open File Dialog canceled by user...");
            }

            osd = null;

            return filePath;
        }
        #endregion Help functions
    }
}
