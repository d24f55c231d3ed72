/*
 * Turns zoom and fit commands into view-model state: the video view's X and Y scale, the scale
 * slider, the window's minimum size and its sizing mode. It also keeps the "VideoMenuGroup" check
 * marks matching the current zoom percentage. The resizer holds the player controller and the view
 * model it writes to, and most scale changes do nothing until the view model reports media as
 * loaded. Fit-to-screen maximizes the main window and then reapplies the current percentage
 * through the resize command. That command sets CurrentScale, whose setter updates the menu checks
 * and raises the size-label notification.
 */
using TORBETOR.Player.WPF;
using System;
using System.Windows;

namespace Xviewer.ViewModels
{
    public class VideoViewResizer
    {
        /// <summary>
        /// These are copied into the view model once, in the constructor, so changing them later
        /// does not affect an existing resizer.
        /// </summary>
        public static double MINIMUMHEIGHT = 100;
        public static double MINIMUMWIDTH = 120;

        private IPlayerController _playerController;
        private int _currentScale;
        private DisplayMode _currentDisplayMode;
        private ViewModel _viewModel;

        public int CurrentScale
        {
            get
            {
                return _currentScale;
            }
            set
            {
                // If the value is unchanged or no media is loaded, nothing is stored, no menu is
                // touched and no notification is raised.
                if (_currentScale != value && _viewModel.MediaLoaded)
                {
                    _currentScale = value;

                    string itemId;
                    // Only 20, 50, 100 and 200 have menu items; any other percentage, for example
                    // 75, clears every check in the group instead.
                    switch (_currentScale)
                    {
                        case 20:
                            itemId = "20";
                            break;
                        case 50:
                            itemId = "50";
                            break;
                        case 100:
                            itemId = "100";
                            break;
                        case 200:
                            itemId = "200";
                            break;
                        default:
                            itemId = "";
                            break;
                    }

                    if (itemId == "")
                        MenuItemExtensions.UncheckedMenuItems("VideoMenuGroup");
                    else
                    {
                        MenuItemExtensions.SetMenuItemChecked("VideoMenuGroup", itemId, true);
                    }
                    _viewModel.TriggerRaisePropertyChanged("VideoActualSize");
                }
            }
        }

        public DisplayMode CurrentDisplayMode
        {
            get
            {
                return _currentDisplayMode;
            }
            set
            {
                // The display mode only records the last command chosen; setting it raises no
                // notification.
                if (_currentDisplayMode != value)
                    _currentDisplayMode = value;
            }
        }

        public VideoViewResizer(IPlayerController playerController, ViewModel viewModel)
        {
            _playerController = playerController;
            _viewModel = viewModel;
            CurrentDisplayMode = DisplayMode.Unknown;

            /* init min size when xviewer starts */
            _viewModel.MinimumWidth = MINIMUMWIDTH;
            _viewModel.MinimumHeight = MINIMUMHEIGHT;
        }

        public void ExecuteFitToWindowCommand()
        {
            CurrentDisplayMode = DisplayMode.FitToWindow;
            _viewModel.SizeToContent = "Manual"; /* for resize vv */

            /* The sliderInitScale is on par with the VideoView.
             * They need to be synchronized at initialization.
             */
            _viewModel.ImageScaleSlider = 1;
            _viewModel.VideoViewScaleX = _viewModel.VideoViewScaleY = 1;
        }

        /// <summary>
        /// The scale is a percentage of the video's native width, for example 1920 / 960 * (50 /
        /// 100) = 1.0 for a 1920-pixel video in a 960-unit view at 50. The same factor goes to the
        /// slider and to both axes, so the aspect ratio is kept.
        /// </summary>
        public void ExecuteResizeVideoViewCommand(double scale)
        {
            if (!_viewModel.MediaLoaded)
                return;

            /* get scale vv so that image size = 100%
             * formula: scale = video width / video view width
             * the video view width is currently the width of current image
             */
            double scale1 = _playerController.MediaDescription.Width / _viewModel.VideoViewSizeX * (scale / 100);

            /* update image scale & video scale */
            _viewModel.ImageScaleSlider = _viewModel.VideoViewScaleX =
                _viewModel.VideoViewScaleY = scale1;

            // Adding 0.5 before truncating rounds positive values to the nearest whole number, so
            // 49.6 becomes 50.
            CurrentScale = (int)(scale + 0.5); /* round the number */
            _viewModel.SizeToContent = "Manual"; /* for resize vv */
        }

        public void ExecuteFitToScreenCommand()
        {
            this.CurrentDisplayMode = DisplayMode.FitToScreen;
            Application.Current.MainWindow.WindowState = WindowState.Maximized;

            // The percentage already stored is reapplied, which recomputes the factor from the
            // view size at the time of this call.
            ExecuteResizeVideoViewCommand(CurrentScale);

            _viewModel.SizeToContent = "Manual"; /* for resize vv */
            // Raised here as well because the CurrentScale setter skips its notification when the
            // percentage is unchanged.
            _viewModel.TriggerRaisePropertyChanged("VideoActualSize");
        }

        public String getVideoActualSize()
        {
            // An empty label is shown without media; otherwise the label is the stored percentage,
            // such as "50%".
            if (!_viewModel.MediaLoaded)
                return "";
            return CurrentScale.ToString() + "%";
        }
    }


}
