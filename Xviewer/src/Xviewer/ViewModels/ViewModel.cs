/*
 * Main-window view model for a media player: it binds window, audio, zoom and menu state to an
 * injected player controller, opens and closes media, and persists the user's layout in the
 * UserSettings singleton. An open goes from the command or a drop, through GetFilenameToOpen, to
 * OpenFileAsync on a pool thread. There OpenMedia fills the media description and OpenAtTc opens
 * the player. The thread then blocks on a CountdownEvent that playerController_PropertyChanged
 * signals on CurrentTC changes, and only afterwards sets recent files, zoom, markers and the
 * messenger notification. An IsEditing flag received through the messenger blocks opening, closing
 * a file and closing the window, and the static Args values from the command line are used once
 * and then cleared.
 */
namespace Xviewer.ViewModels
{
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api;
    using TORBETOR.SoftwarePlayer.Api.Enums;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Threading;
    using Metadata;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using TimeCode;
    using Xsecure;
    using Xviewer.CommandLine;
    using Xviewer.Converters;
    using Xviewer.Helper;
    using Xviewer.Log;
    using Xviewer.Metadata;
    using SerializedMessages;
    using SerializedSettings;
    using Xviewer.Services;
    using Xviewer.Views;


    [Guid("BD102445-F3B9-4DC6-B23B-DE604B9FD756")]
    public class ViewModel : ViewModelBase
    {
        #region fields private ou const et variables staticque ce soit static private ou static public
        /// <summary>
        /// The window's minimum size starts at the resizer's constants. Because the setters raise
        /// notifications, the bound window follows later changes.
        /// </summary>
        private double m_MinimumHeight = VideoViewResizer.MINIMUMHEIGHT;
        private double m_MinimumWidth = VideoViewResizer.MINIMUMWIDTH;
        private string m_SizeToContent = "Manual";
        private const string _defaultGoToTC = "--:--:--:--";
        private bool m_ShowVU = true;
        private string _horizontalAudioMetersAlignment = "Right";
        private string _verticalAudioMetersAlignment = "Bottom";
        private Visibility m_BusyIndicatorVisible = Visibility.Collapsed;
        /// <summary>
        /// This is held as the text "True" or "False", not a bool. OpenFileAsync sets it to "True"
        /// only when the opened media's scan type is interlaced.
        /// </summary>
        private string _isVideoDecodingMenuEnabled = "False";
        private string m_Caption = "";
        /// <summary>
        /// The setter of MediaFullPath ignores empty values, so every reset writes this "no media"
        /// message back rather than clearing the path.
        /// </summary>
        private string m_MediaFullPath = Messages.Instance.NoMediaOpen;
        private double _videoViewScaleX = 1.0;
        private double _videoViewScaleY = 1.0;
        private double _imageScaleSlider = 1.0;
        private double _imageScaleSliderMin = 1.0;
        private double _imageScaleSliderMax = 1.0;
        private string _fieldTypeToDisplay = "";

        private readonly IDialogService _dialogService;
        private MetadataViewModel _metadataViewModel;
        /// <summary>
        /// The resizer is created in the constructor with this instance and the same controller.
        /// The fit, resize and zoom commands all delegate to it.
        /// </summary>
        public VideoViewResizer _videoResizer;
        /// <summary>
        /// This callback is invoked only from ExecuteClosingcommand, and only when the parameter is
        /// the not-full-screen window.
        /// </summary>
        private voidDelegateVoid _closeApplicationCallBack;
        private IWindowManager _windowManager;
        private bool _vuMetersPositionChecked = false;
        private bool m_VolumePopupOpen = false;
        private bool m_ShowMonitor = false;
        private bool _isMediaLoaded = false;
        private bool m_BusyIndicatorBusy = false;
        /// <summary>
        /// This backing field is written only by the IsGrowing setter. The getter reads the media
        /// description, so the field only decides when a notification is raised.
        /// </summary>
        private bool isGrowing = false;
        /// <summary>
        /// This is the width of the video view. VideoViewScaleX and InitZoom divide the media width
        /// by it, so it must be set before either runs, and it raises no notification.
        /// </summary>
        private double _videoViewSizeX;
        private double _videoViewSizeY;
        /// <summary>
        /// This flag is updated from IsEditing messages. While it is true, opening media, closing a
        /// file and closing the window are all refused with a message.
        /// </summary>
        public bool _isEditing = false;
        /// <summary>
        /// OpenFileAsync creates this with a count of 2 for each open and sets it back to null
        /// after the wait. The player's CurrentTC notifications signal it only while it is
        /// non-null.
        /// </summary>
        private CountdownEvent _VideoCallBackCalled;
        /// <summary>
        /// This flag is recomputed on every drag-over and read by the CanExecute of
        /// PreviewDropcommand, so a drop is only accepted after a drag-over that found usable data.
        /// </summary>
        private bool m_IsValidFileDropped = false;
        #endregion
        #region properties
        /// <summary>
        /// This exposes the message singleton as an instance property so XAML bindings can reach
        /// its texts.
        /// </summary>
        public SerializedMessages.Messages Messages
        {
            get { return SerializedMessages.Messages.Instance; }
        }
        public double MinimumHeight
        {
            get
            {
                return m_MinimumHeight;
            }
            set
            {
                m_MinimumHeight = value;
                RaisePropertyChanged("MinimumHeight");
            }
        }
        public double MinimumWidth
        {
            get
            {
                return m_MinimumWidth;
            }
            set
            {
                m_MinimumWidth = value;
                RaisePropertyChanged("MinimumWidth");
            }
        }
        public string SizeToContent
        {
            get
            {
                return m_SizeToContent;
            }
            set
            {
                m_SizeToContent = value;
                RaisePropertyChanged("SizeToContent");
            }
        }
        /// <summary>
        /// The text comes from the resizer. It is re-raised after scale, zoom, open and close
        /// changes, because nothing else notifies it.
        /// </summary>
        public string VideoActualSize
        {
            get { return _videoResizer.getVideoActualSize(); }
        }
        public string VideoStandart
        {
            get { return TimecodeConverter.getVideoStandart(PlayerController).ToString(); }
        }
        /// <summary>
        /// This maps the media's aspect ratio to display text. Undefined gives an empty string, and
        /// any value not listed gives "Error".
        /// </summary>
        public string AspectRatioString
        {
            get
            {
                switch (PlayerController.MediaDescription.VideoAspectRatio)
                {
                    case VideoAspectRatioEnum.Square:
                        return "Square";
                    case VideoAspectRatioEnum.Undefined:
                        return "";
                    case VideoAspectRatioEnum.Amer16TO9:
                        return "16/9";
                    case VideoAspectRatioEnum.Amer4TO3:
                        return "4/3";
                    default:
                        return "Error";
                }
            }
        }
        /// <summary>
        /// The getter returns a fixed 650. The setter only stores the value as a double in
        /// UserSettings and raises no notification; CustomWidth works the same way with 1250.
        /// </summary>
        public int CustomHeight
        {
            get
            {
                return 650;
            }
            set
            {
                UserSettings.Instance.Height = Convert.ToDouble(value);
            }
        }
        public int CustomWidth
        {
            get
            {
                return 1250;
            }
            set
            {
                UserSettings.Instance.Width = Convert.ToDouble(value);
            }
        }
        /// <summary>
        /// The stored double is converted with Convert.ToInt32, which rounds to the nearest integer
        /// and sends halves to the even one. For example, 10.5 gives 10 and 11.5 gives 12.
        /// </summary>
        public int CustomLeft
        {
            get
            {
                return Convert.ToInt32(UserSettings.Instance.Left);
            }
            set
            {
                UserSettings.Instance.Left = Convert.ToDouble(value);
            }
        }
        public int CustomTop
        {
            get
            {
                return Convert.ToInt32(UserSettings.Instance.Top);
            }
            set
            {
                UserSettings.Instance.Top = Convert.ToDouble(value);
            }
        }
        /// <summary>
        /// This value is kept in memory only: it is not saved, and setting it raises no
        /// notification.
        /// </summary>
        public bool VuMetersPositionChecked
        {
            get
            {
                return _vuMetersPositionChecked;
            }
            set
            {
                _vuMetersPositionChecked = value;
            }
        }
        /// <summary>
        /// The stored value is already a percentage. Both the level and its percentage text are
        /// notified so that the slider and the label stay in step.
        /// </summary>
        public int AudioLevelLeft //in %
        {
            get
            {
                return UserSettings.Instance.AudioLevelLeft;
            }
            set
            {
                UserSettings.Instance.AudioLevelLeft = value;
                RaisePropertyChanged("AudioLevelLeft");
                RaisePropertyChanged("AudioLeftPercentage");
            }
        }
        public int AudioLevelRight //in %
        {
            get
            {
                return UserSettings.Instance.AudioLevelRight;
            }
            set
            {
                UserSettings.Instance.AudioLevelRight = value;
                RaisePropertyChanged("AudioLevelRight");
                RaisePropertyChanged("AudioRightPercentage");
            }
        }
        /// <summary>
        /// The stored level is offset by 93. The UI scale 0..115 maps to a stored gain of -93..22
        /// and is clamped at both ends. For example, setting 150 gives 57, which is over 22, so 22
        /// is stored and the getter returns 115. Setting 50 stores -43, which is then pushed to
        /// PlayerController.Gain.
        /// </summary>
        public int AudioLevelAll //in %
        {
            get
            {
                return UserSettings.Instance.AudioLevelAll + 93;
            }
            set
            {
                if (value - 93 > 22)
                {
                    UserSettings.Instance.AudioLevelAll = 22;
                }
                else if (value - 93 < -93)
                {
                    UserSettings.Instance.AudioLevelAll = -93;
                }
                else
                {
                    UserSettings.Instance.AudioLevelAll = value - 93;
                }
                PlayerController.Gain = UserSettings.Instance.AudioLevelAll;
                RaisePropertyChanged("AudioLevelAll");
                RaisePropertyChanged("AudioAllPercentage");
            }
        }
        public string AudioLeftPercentage
        {
            get { return string.Format("{0}%", UserSettings.Instance.AudioLevelLeft); }
        }
        public string AudioRightPercentage
        {
            get { return string.Format("{0}%", UserSettings.Instance.AudioLevelRight); }
        }
        /// <summary>
        /// This uses integer division over the 115-step range. A stored 22 gives (115*100)/115 =
        /// 100%, a stored 0 gives 9300/115 = 80%, and a stored -93 gives 0%.
        /// </summary>
        public string AudioAllPercentage
        {
            get { return string.Format("{0}%", (UserSettings.Instance.AudioLevelAll + 93) * 100 / 115); }
        }
        /// <summary>
        /// Like most setters here, it compares first, so a notification is raised only on a real
        /// change.
        /// </summary>
        public bool VolumePopupOpen
        {
            get
            {
                return m_VolumePopupOpen;
            }
            set
            {
                if (value != m_VolumePopupOpen)
                {
                    m_VolumePopupOpen = value;
                    RaisePropertyChanged("VolumePopupOpen");
                }
            }
        }
        public bool ShowVU
        {
            get
            {
                return m_ShowVU;
            }
            set
            {
                if (value != m_ShowVU)
                {
                    m_ShowVU = value;
                    RaisePropertyChanged("ShowVU");
                }
            }
        }
        /// <summary>
        /// The controller's AudioConfig is replaced as a whole. The new object therefore copies the
        /// current right channel so that only the left channel changes; RightAudio mirrors this.
        /// </summary>
        public int LeftAudio
        {
            get
            {
                return PlayerController.AudioConfig.LeftChannel;
            }
            set
            {
                if (PlayerController.AudioConfig.LeftChannel != value)
                {
                    PlayerController.AudioConfig = new AudioConfig
                    {
                        RightChannel = PlayerController.AudioConfig.RightChannel,
                        LeftChannel = value
                    };

                    RaisePropertyChanged("LeftAudio");
                }
            }
        }
        public int RightAudio
        {
            get
            {
                return PlayerController.AudioConfig.RightChannel;
            }
            set
            {
                if (PlayerController.AudioConfig.RightChannel != value)
                {
                    PlayerController.AudioConfig = new AudioConfig
                    {
                        LeftChannel = PlayerController.AudioConfig.LeftChannel,
                        RightChannel = value
                    };

                    RaisePropertyChanged("RightAudio");
                }
            }
        }
        /// <summary>
        /// This reports twice the media's channel count; for example, an AudioNbChannels of 4 gives
        /// 8.
        /// </summary>
        public int NumberOfChannels
        {
            get { return PlayerController.MediaDescription.AudioNbChannels * 2; }
        }
        public bool ShowMonitor
        {
            get { return m_ShowMonitor; }
            set
            {
                if (value != m_ShowMonitor)
                {
                    m_ShowMonitor = value;
                    RaisePropertyChanged("ShowMonitor");
                }
            }
        }
        public string HorizontalAudioMetersAlignment
        {
            get { return _horizontalAudioMetersAlignment; }
            set
            {
                if (value != _horizontalAudioMetersAlignment)
                {
                    _horizontalAudioMetersAlignment = value;
                    RaisePropertyChanged("HorizontalAudioMetersAlignment");
                }
            }
        }
        public string VerticalAudioMetersAlignment
        {
            get { return _verticalAudioMetersAlignment; }
            set
            {
                if (value != _verticalAudioMetersAlignment)
                {
                    _verticalAudioMetersAlignment = value;
                    RaisePropertyChanged("VerticalAudioMetersAlignment");
                }
            }
        }
        /// <summary>
        /// The getter also requires PlayerController.IsOpen, so it can read false while the stored
        /// flag is true. The setter compares against the stored flag only.
        /// </summary>
        public bool MediaLoaded
        {
            get { return _isMediaLoaded && PlayerController.IsOpen; }
            set
            {
                if (_isMediaLoaded != value)
                {
                    _isMediaLoaded = value;
                    RaisePropertyChanged("MediaLoaded");
                }
            }
        }
        public bool BusyIndicatorBusy
        {
            get { return m_BusyIndicatorBusy; }
            set
            {
                if (value != m_BusyIndicatorBusy)
                {
                    m_BusyIndicatorBusy = value;
                    RaisePropertyChanged("BusyIndicatorBusy");
                }
            }
        }
        public Visibility BusyIndicatorVisible
        {
            get { return m_BusyIndicatorVisible; }
            set
            {
                if (value != m_BusyIndicatorVisible)
                {
                    m_BusyIndicatorVisible = value;
                    RaisePropertyChanged("BusyIndicatorVisible");
                }
            }
        }
        public string IsVideoDecodingMenuEnabled
        {
            get
            {
                return _isVideoDecodingMenuEnabled;
            }
            set
            {
                if (_isVideoDecodingMenuEnabled != value)
                {
                    _isVideoDecodingMenuEnabled = value;
                    RaisePropertyChanged("IsVideoDecodingMenuEnabled");
                }
            }
        }
        /// <summary>
        /// The getter always reads the live media description. A change is also re-raised when the
        /// controller reports IsGrowing, in playerController_PropertyChanged.
        /// </summary>
        public bool IsGrowing
        {
            get
            {
                return this.PlayerController.MediaDescription.IsGrowing;
            }
            set
            {
                if (isGrowing != value)
                {
                    isGrowing = value;
                    RaisePropertyChanged("IsGrowing");
                }
            }
        }
        /// <summary>
        /// The getter cuts everything from the last '.' onward. With the constructor's caption
        /// ending in a dotted version such as "2.1.0", the window shows it ending in "2.1". Empty
        /// or null is returned unchanged.
        /// </summary>
        public string Caption
        {
            get
            {
                if (string.IsNullOrEmpty(m_Caption))
                {
                    return m_Caption;
                }
                else
                {
                    return m_Caption.Remove(m_Caption.LastIndexOf('.'));
                }
            }
            set
            {
                if (value != m_Caption)
                {
                    m_Caption = value;
                    RaisePropertyChanged("Caption");
                }
            }
        }
        /// <summary>
        /// Null or empty values are ignored, so callers reset the path by assigning the NoMediaOpen
        /// message.
        /// </summary>
        public string MediaFullPath
        {
            get { return m_MediaFullPath; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_MediaFullPath = value;
                    RaisePropertyChanged("MediaFullPath");
                }
            }
        }
        /// <summary>
        /// The three recent-file properties write straight into UserSettings. UpdateRecentFiles
        /// rotates them and saves.
        /// </summary>
        public string RecentFile1
        {
            get
            {
                return UserSettings.Instance.RecentFile1;
            }
            set
            {
                UserSettings.Instance.RecentFile1 = value;
                RaisePropertyChanged("RecentFile1");
            }
        }
        public string RecentFile2
        {
            get
            {
                return UserSettings.Instance.RecentFile2;
            }
            set
            {
                UserSettings.Instance.RecentFile2 = value;
                RaisePropertyChanged("RecentFile2");
            }
        }
        public string RecentFile3
        {
            get
            {
                return UserSettings.Instance.RecentFile3;
            }
            set
            {
                UserSettings.Instance.RecentFile3 = value;
                RaisePropertyChanged("RecentFile3");
            }
        }
        /// <summary>
        /// This is read from the settings each time and never notified, so a change to the setting
        /// shows only when the binding is refreshed.
        /// </summary>
        public Visibility DisplayCom
        {
            get
            {
                if (UserSettings.Instance.DisplayComConnectionInStatusBar)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Dead and Up both show "No com", UpWithCom shows "com", and any other state shows "com+".
        /// </summary>
        public string ComServerIsUpAndRunning
        {
            get
            {
                switch (AutomationServer._isServerUpAndRunningLevel)
                {
                    case AutomationServerState.Dead:
                    case AutomationServerState.Up:
                        return "No com";
                    case AutomationServerState.UpWithCom:
                        return "com";
                    default:
                        return "com+";
                }
            }
        }
        /// <summary>
        /// The scale is turned into a percentage of the media's native width. With a media width of
        /// 1920 and a view width of 960, the ratio is 2, so a scale of 1.0 gives (int)(100*1.0/2 +
        /// 0.5) = 50. There is no change guard, so both notifications fire on every assignment.
        /// </summary>
        public double VideoViewScaleX
        {
            get
            {
                return _videoViewScaleX;
            }
            set
            {
                _videoViewScaleX = value;
                var ratio = PlayerController.MediaDescription.Width / VideoViewSizeX;

                this._videoResizer.CurrentScale = (int)(100 * VideoViewScaleX / ratio + 0.5);
                RaisePropertyChanged("VideoViewScaleX");
                RaisePropertyChanged("VideoActualSize");
            }
        }
        public double VideoViewScaleY
        {
            get
            {
                return _videoViewScaleY;
            }
            set
            {
                if (_videoViewScaleY != value)
                {
                    _videoViewScaleY = value;
                    RaisePropertyChanged("VideoViewScaleY");
                }
            }
        }
        public double VideoViewSizeX
        {
            get { return _videoViewSizeX; }
            set
            {
                _videoViewSizeX = value;
            }
        }
        public double VideoViewSizeY
        {
            get { return _videoViewSizeY; }
            set
            {
                _videoViewSizeY = value;
            }
        }
        /// <summary>
        /// InitZoom sets the slider bounds when media opens. The value itself only changes from the
        /// binding.
        /// </summary>
        public double ImageScaleSlider
        {
            get { return _imageScaleSlider; }
            set
            {
                if (_imageScaleSlider != value)
                {
                    _imageScaleSlider = value;
                    RaisePropertyChanged("ImageScaleSlider");
                }
            }
        }
        public double ImageScaleSliderMin
        {
            get { return _imageScaleSliderMin; }
            set
            {
                if (_imageScaleSliderMin != value)
                {
                    _imageScaleSliderMin = value;
                    RaisePropertyChanged("ImageScaleSliderMin");
                }
            }
        }
        public double ImageScaleSliderMax
        {
            get { return _imageScaleSliderMax; }
            set
            {
                if (_imageScaleSliderMax != value)
                {
                    _imageScaleSliderMax = value;
                    RaisePropertyChanged("ImageScaleSliderMax");
                }
            }
        }
        #endregion
        #region events
        /// <summary>
        /// This is assigned once in the constructor. Every command's CanExecute and every media
        /// property reads through it.
        /// </summary>
        public IPlayerController PlayerController { get; private set; }
        public IFullNavigationViewModel NavigationViewModel { get; private set; }
        public MetadataViewModel MetadataViewModel
        {
            get
            {
                return _metadataViewModel;
            }
            private set
            {
                _metadataViewModel = value;
            }
        }
        #endregion
        #region RelayCommands
        public ICommand ToggleFullscreenCommand { get; set; }
        public ICommand AboutCommand { get; set; }
        public ICommand OpenFileCommand { get; set; }
        public ICommand ExitCommand { get; set; }
        public ICommand CloseFileCommand { get; set; }
        public ICommand FitToWindowCommand { get; set; }
        public ICommand ResizeVideoViewCommand { get; set; }
        public ICommand FitToScreenCommand { get; set; }
        public ICommand ShowVolumeCmd { get; set; }
        public ICommand ShowMonitorCmd { get; set; }
        public ICommand ShowVUCmd { get; set; }
        public ICommand VuMetersPositionCommand { get; set; }
        public ICommand FieldSelectionCommand { get; set; }
        public ICommand Closingcommand { get; set; }
        public ICommand ContentRenderedcommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand PreviewDragOvercommand { get; set; }
        public ICommand PreviewDropcommand { get; set; }
        public ICommand SizeChangedcommand { get; set; }
        public ICommand LocationChangedcommand { get; set; }
        public ICommand IsVisibleChangedcommand { get; set; }
        public ICommand ImageDoubleClickCommand { get; set; }
        public ICommand PreviewMouseUpcommand { get; set; }
        public ICommand ValueChangedcommand { get; set; }


        /// <summary>
        /// Most media commands use ViewModelsUtil.IsOpen(PlayerController) as CanExecute, so they
        /// stay disabled until media is open. The lambdas read fields when invoked, so they need
        /// PlayerController and _videoResizer to be set, which the constructor does first.
        /// </summary>
        private void SetUpRelayCommands()
        {
            #region window commands
            LoadedCommand = new RelayCommand<object>(x => ExecuteLoadedCommand(x), x => true);
            ImageDoubleClickCommand = new RelayCommand(() => ExecuteMouseDoubleClickcommand(), () => ViewModelsUtil.IsOpen(PlayerController));
            LocationChangedcommand = new RelayCommand(() => ExecuteLocationChangedcommand(), () => true);
            SizeChangedcommand = new RelayCommand<object>(x => ExecuteSizeChangedcommand(x), x => true);
            Closingcommand = new RelayCommand<object>(x => ExecuteClosingcommand(x), x => true);
            ContentRenderedcommand = new RelayCommand(() => ExecuteContentRenderedcommand(), () => true);
            ToggleFullscreenCommand = new RelayCommand(() => ExecuteToggleFullScreenCommand(), () => true);
            #endregion
            PreviewDragOvercommand = new RelayCommand<object>(x => ExecuteDragOvercommand(x), x => true);
            // A drop can execute only if the preceding drag-over set m_IsValidFileDropped.
            PreviewDropcommand = new RelayCommand<object>(x => ExecuteDropcommand(x), x => m_IsValidFileDropped);
            OpenFileCommand = new RelayCommand<object>(x => ExecuteOpenFileCommand(x), x => true);
            AboutCommand = new RelayCommand(() => ExecuteAboutCommand(), () => true);
            ExitCommand = new RelayCommand<object>(x => ExecuteExitCommand(x), x => true);
            CloseFileCommand = new RelayCommand(() => ExecuteCloseFileCommand(), () => ViewModelsUtil.IsOpen(PlayerController));
            FitToWindowCommand = new RelayCommand(() => _videoResizer.ExecuteFitToWindowCommand(), () => ViewModelsUtil.IsOpen(PlayerController));
            // The command parameter, usually a string from XAML, is converted to a double scale
            // before reaching the resizer.
            ResizeVideoViewCommand = new RelayCommand<object>(x => _videoResizer.ExecuteResizeVideoViewCommand(Convert.ToDouble(x)), x => ViewModelsUtil.IsOpen(PlayerController));
            FitToScreenCommand = new RelayCommand(() => _videoResizer.ExecuteFitToScreenCommand(), () => ViewModelsUtil.IsOpen(PlayerController));
            FieldSelectionCommand = new RelayCommand<object>(x => ExecuteFieldSelectionCommand(x), x => ViewModelsUtil.IsOpen(PlayerController));
            ShowVolumeCmd = new RelayCommand(() => ExecuteShowVolumeCmd(), () => ViewModelsUtil.IsOpen(PlayerController));
            ShowMonitorCmd = new RelayCommand(() => ExecuteShowMonitor(), () => ViewModelsUtil.IsOpen(PlayerController));
            ShowVUCmd = new RelayCommand(() => ExecuteShowVU(), () => ViewModelsUtil.IsOpen(PlayerController));
            VuMetersPositionCommand = new RelayCommand<object>(x => ExecuteVuMetersPositionCommand(x), x => ViewModelsUtil.IsOpen(PlayerController));
        }
        #endregion
        /// <summary>
        /// The order matters. The resizer needs this instance, and the saved VU-meter layout and
        /// gain are applied before the handlers are attached. The commands are built after all
        /// dependencies are assigned, and the dispatcher helper is initialised before the messenger
        /// registration and window placement.
        /// </summary>
        public ViewModel(IPlayerController playerController, IFullNavigationViewModel navigationViewModel, MetadataViewModel metadataViewModel, IDialogService dialogService, IWindowManager windowManager, IMessenger messenger, voidDelegateVoid close)
        {
            _dialogService = dialogService;
            PlayerController = playerController;
            NavigationViewModel = navigationViewModel;
            MetadataViewModel = metadataViewModel;
            MessengerInstance = messenger;
            _videoResizer = new VideoViewResizer(playerController, this);
            _windowManager = windowManager;
            _closeApplicationCallBack = close;
            VerticalAudioMetersAlignment = UserSettings.Instance.VerticalAudioMetersAlignment;
            HorizontalAudioMetersAlignment = UserSettings.Instance.HorizontalAudioMetersAlignment;
            ShowVU = UserSettings.Instance.ShowVU;

            // The stored AudioLevelAll, in the range -93..22, is applied as the controller gain
            // without the 93 offset used by the UI.
            PlayerController.Gain = UserSettings.Instance.AudioLevelAll;

            // This handler feeds the open-wait countdown and forwards media-description and
            // growing-state changes.
            PlayerController.PropertyChanged += playerController_PropertyChanged;
            PlayerController.Error += (sender, e) => ViewModelsUtil.PlayerController_Error(_dialogService, sender, e);
            Log.CLog.Log.AddLog("Player Controller version {0}", PlayerController.Version);

            Caption = string.Format("Northwind {0} {1}", Messages.Instance.Caption, MetadataReadWriter._appVersion);

            SetUpRelayCommands();

            // MVVM Light's DispatcherHelper captures the dispatcher of the current thread, so this
            // constructor has to run on the UI thread.
            DispatcherHelper.Initialize();
            // Every PropertyChangedMessage<bool> on this messenger arrives here, but
            // ProcessMessagesFromMetadataView only acts on IsEditing.
            MessengerInstance.Register<PropertyChangedMessage<bool>>(this, e => this.ProcessMessagesFromMetadataView(e));
            SetWindowPosition();

        }
        /// <summary>
        /// Negative saved coordinates are replaced with defaults: the left edge becomes a tenth of
        /// the primary screen width, for example 1920 gives 192, and the top becomes 100. Each
        /// further running instance is shifted by 15 pixels per instance number, so instance 2 at
        /// left 192 opens at 222. The shift is written back through CustomLeft and CustomTop into
        /// the settings.
        /// </summary>
        private void SetWindowPosition()
        { //Bug1796. Handle the case where application Resolution changes.
            if(UserSettings.Instance.Left<0)
            {
                UserSettings.Instance.Left = SystemParameters.PrimaryScreenWidth / 10;
            }
            if(UserSettings.Instance.Top<0)
            {
                UserSettings.Instance.Top = 100;
            }
            if (App.xviewerInstanceNb > 0)
            {
                CustomLeft = Convert.ToInt32(UserSettings.Instance.Left) + App.xviewerInstanceNb * 15;
                CustomTop = Convert.ToInt32(UserSettings.Instance.Top) + App.xviewerInstanceNb * 15;
            }
        }
        /// <summary>
        /// Only the IsEditing property name is used. Other boolean messages are ignored.
        /// </summary>
        private void ProcessMessagesFromMetadataView(PropertyChangedMessage<bool> msg)
        {
            if (msg.PropertyName == "IsEditing")
            {
                _isEditing = msg.NewValue;
            }
        }
        #region RelayCommands method
        /// <summary>
        /// The parameter must be RoutedEventArgs whose Source is the window. Any other type throws
        /// on the cast and is logged by the catch, and the log is flushed in every case.
        /// </summary>
        private void ExecuteLoadedCommand(object e)
        {
            try
            {
                CLog.Log.AddLog("Main window loaded...");
                var arg = ((RoutedEventArgs)e);
                var thiswin = ((Window)arg.Source);
                Keyboard.Focus(thiswin);//if we start with muycue we don-t have focus after
                // This ticks the VU-meter menu entry that matches the restored layout, such as
                // "BottomRight", or ticks "Hide" when the meters are off.
                if (ShowVU)
                {
                    MenuItemExtensions.SetMenuItemChecked("VuMeterGroup", VerticalAudioMetersAlignment + HorizontalAudioMetersAlignment, true);
                }
                else
                {
                    MenuItemExtensions.SetMenuItemChecked("VuMeterGroup", "Hide", true);
                }
                // The initial field type is empty, so this assignment always passes the setter's
                // change check and writes the skip-field video configuration once at startup.
                FieldTypeToDisplay = "Top";
                _windowManager.NotFullScreenWindow = thiswin;
                // A media path from the command line is opened once. Args.FileName is cleared
                // right after the open starts, so a later Loaded event does not reopen it.
                if (!string.IsNullOrEmpty(Args.FileName))//open the Viewer with a media given in as arg
                {
                    if (Generic.IsXtMedia(Args.FileName) || File.Exists(Args.FileName))
                    {
                        ExecuteOpenFileCommand(Args.FileName);
                        Args.FileName = string.Empty;
                    }
                    else
                    {
                        MediaFullPath = Messages.Instance.NoMediaOpen;
                        CLog.Log.AddError("Error. File \"{0}\" from command line parameter does not exist", Args.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.Log.AddException(ex);
            }
            finally
            {
                CLog.Log.DoWriteLog();
            }
        }

        private void ExecuteToggleFullScreenCommand()
        {
            ExecuteMouseDoubleClickcommand();
        }

        /// <summary>
        /// The window manager decides whether the screen mode switched. When it reports false, the
        /// video is fitted to the window instead.
        /// </summary>
        public void ExecuteMouseDoubleClickcommand()
        {
            var ret = _windowManager.SwitchScreenMode(this, NavigationViewModel);
            if (!ret)//if  full screen event was not executed
            {
                _videoResizer.ExecuteFitToWindowCommand();
            }
        }

        private void ExecuteLocationChangedcommand()
        {
            _windowManager.LocationChangedWithCom();
        }

        /// <summary>
        /// Only SizeChangedEventArgs is accepted. The window manager is told to resend its
        /// location, just as for a move.
        /// </summary>
        private void ExecuteSizeChangedcommand(object param)
        {
            if (param is SizeChangedEventArgs)
            {
                var e = (SizeChangedEventArgs)param;
                _windowManager.LocationChangedWithCom();
            }
        }

        /// <summary>
        /// The saved timecode kind is mapped onto the navigation flags, with any unknown value
        /// choosing the user kind. The current scale is then reapplied once the content has a real
        /// size.
        /// </summary>
        private void ExecuteContentRenderedcommand()
        {
            switch (UserSettings.Instance.TimeCodeKind)
            {
                case "Tod":
                    NavigationViewModel.IsTOD = true;
                    break;
                case "Legacy":
                    NavigationViewModel.IsLegacy = true;
                    break;
                default:
                    NavigationViewModel.IsUser = true;
                    break;
            }
            _videoResizer.ExecuteResizeVideoViewCommand(_videoResizer.CurrentScale);
            _windowManager.LocationChanged();// Needed because the location change event may not be received before the com start sometimes.
        }

        /// <summary>
        /// This keeps a three-entry most-recent list. From [A,B,C], opening B gives [B,A,C],
        /// opening D gives [D,A,B], and opening A leaves it unchanged. A null path throws on Trim
        /// and is logged. The finally block saves the settings on every path, including the early
        /// returns.
        /// </summary>
        private void UpdateRecentFiles(string mostRecentFile)
        {
            try
            {
                if (string.IsNullOrEmpty(mostRecentFile.Trim()))
                {
                    return;
                }
                if (mostRecentFile == RecentFile1)
                {
                    return;
                }
                else if (mostRecentFile == RecentFile2)
                {
                    RecentFile2 = RecentFile1;
                    RecentFile1 = mostRecentFile;
                    return;
                }
                else
                {
                    RecentFile3 = RecentFile2;
                    RecentFile2 = RecentFile1;
                    RecentFile1 = mostRecentFile;
                }
            }
            catch (Exception ex)
            {
                CLog.Log.AddException(ex);
                CLog.Log.DoWriteLog();
            }
            finally
            {
                UserSettings.Instance.Save();
            }
        }

        /// <summary>
        /// This async void wrapper lets commands and drops start an open without awaiting it.
        /// Exceptions are handled inside the Task version.
        /// </summary>
        public async void ExecuteOpenFileCommand(object param)
        {
            await ExecuteOpenFileCommandAsync(param);
        }

        /// <summary>
        /// Editing blocks the open. A string parameter is a path or a recent-file key, and anything
        /// else shows the file dialog. Existing files and XT media are opened at Args.GoToTC. A
        /// missing file resets the path and shows an error.
        /// </summary>
        public async Task ExecuteOpenFileCommandAsync(object param)
        {
            string filename = string.Empty;
            try
            {
                // The shared stopwatch is restarted only when stopped. The finally block stops it
                // and logs the elapsed time, even on the early returns.
                if (App.perfWatch.IsRunning == false)
                {
                    App.perfWatch.Reset();
                    App.perfWatch.Start();
                }
                if (_isEditing)
                {
                    ViewModelsUtil.ShowOKMsgBox(_dialogService, "Before loading another media," + Environment.NewLine + "please leave the metadata edition.", "Error");
                    return;
                }
                filename = GetFilenameToOpen(param);
                if (string.IsNullOrEmpty(filename))
                {
                    CLog.Log.AddError("No filename for opening...");
                    return;
                }
                if (Generic.IsXtMedia(filename) || File.Exists(filename))
                {
                    // Only a path picked in the file dialog, where the parameter is not a string,
                    // updates the initial directory for the next dialog.
                    if ((param is string) == false)//from the file dialog
                    {
                        UserSettings.Instance.InitialDirectoryForFiles = new FileInfo(filename).Directory.FullName;
                    }
                    await OpenFileAsync(filename, CommandLine.Args.GoToTC);
                }
                else
                {
                    CLog.Log.AddError("Error. File \"{0}\" does not exist", filename);
                    MediaFullPath = Messages.Instance.NoMediaOpen;
                    ViewModelsUtil.ShowOKMsgBox(_dialogService, "File " + filename + " does not exist", "Error");
                }
            }
            catch (Exception e)
            {
                CLog.Log.AddException(e);
                MediaFullPath = Messages.Instance.NoMediaOpen;
            }
            finally
            {
                App.perfWatch.Stop();
                CLog.Log.AddLog("ExecuteOpenFileCommand \"{0}\" in {1} ms", filename, App.perfWatch.ElapsedMilliseconds);
                CLog.Log.DoWriteLog();
            }
        }
        /// <summary>
        /// The slider range is 0.2x to 2x the ratio of native media width to view width. For a
        /// width of 1920 in a view 960 wide, the ratio is 2, so the range is 0.4 to 4.
        /// </summary>
        public void InitZoom()
        {
            ImageScaleSliderMin = PlayerController.MediaDescription.Width / VideoViewSizeX * 0.2;
            ImageScaleSliderMax = PlayerController.MediaDescription.Width / VideoViewSizeX * 2;
            RaisePropertyChanged("VideoActualSize");
        }
        /// <summary>
        /// The whole open runs on a thread-pool thread. The busy indicator is shown first and
        /// hidden after the try, whether the open succeeded or failed.
        /// </summary>
        private async Task OpenFileAsync(string filename, string gotoTcStr)
        {

            await System.Threading.Tasks.Task.Run(() =>
            {
                ShowBusyIndicator(true);
                MediaLoaded = false;
                try
                {
                    // The countdown is created before OpenMedia so that CurrentTC notifications
                    // raised during the open are counted.
                    _VideoCallBackCalled = new System.Threading.CountdownEvent(2);
                    NavigationViewModel.IsSSM = false;
                    ReturnValue ret = OpenMedia(filename, gotoTcStr);
                    if (ret == ReturnValue.RV_OK)
                    {
                        // This blocks without a timeout until CurrentTC has changed twice while
                        // the controller is open. Only then are the media properties read.
                        _VideoCallBackCalled.Wait();
                        _VideoCallBackCalled = null;
                        UpdateRecentFiles(filename);
                        MediaFullPath = filename;
                        IsGrowing = this.PlayerController.MediaDescription.IsGrowing;
                        NavigationViewModel.IsPrimary = true;//see mainwinowview comment xaml this force to send one data gotoToc value for preview
                        IsVideoDecodingMenuEnabled = (PlayerController.MediaDescription.VideoScanType == VideoScanTypeEnum.Interlaced) ? "True" : "False";
                        MediaLoaded = true;
                        InitZoom();
                        _videoResizer.ExecuteFitToWindowCommand();
                        // This routes the first two audio channels to left and right after each
                        // open. Through the setters' checks, the controller config is replaced
                        // only where it differs.
                        LeftAudio = 0;
                        RightAudio = 1;
                        RaisePropertyChanged("PlayerController");
                        RaisePropertyChanged("VideoStandart");
                        RaisePropertyChanged("AspectRatioString");
                        RaisePropertyChanged("VideoActualSize");
                        RaisePropertyChanged("NumberOfChannels");
                        // Midnight handling runs first, so that the marker clamping and positions
                        // use the day-adjusted In and Out values.
                        CheckPassageOverMidnight();
                        InitShortInOutMarkers();
                        // The companion XML path is derived from the opened media path and sent to
                        // the metadata view via the messenger.
                        string xmlPath = Generic.GetXmlCompanionPath(PlayerController.MediaDescription.FullPath);
                        MessengerInstance.Send<string>(xmlPath, MVVMLightMessagesEnum.SendXmlNameToMetadataView);
                        ViewModelsUtil.RaiseInvalidateRequerySuggested();
                        CLog.Log.DoWriteLog();
                    }
                    else
                    {
                        string msg = string.Format("Opening file \"{0}\" returned error \"{1}\"", filename, ret);
                        MediaFullPath = Messages.Instance.NoMediaOpen;
                        CLog.Log.AddLog(string.Format("Error. {0}", msg));
                        // The player is closed and the view state reset before throwing. The throw
                        // only routes the message to the catch below, which shows it in a dialog.
                        CloseFile();
                        throw new Exception(msg);
                    }
                }
                catch (Exception ex)
                {
                    ViewModelsUtil.ShowOKMsgBox(_dialogService, ex.Message, "Error");
                }
                ShowBusyIndicator(false);
            });
        }
        /// <summary>
        /// Fill MediaDescription
        /// </summary>
        private void GetMediaDescription(string filename)
        {
            // Any previous media is closed first, because filling the description also opens the
            // decoder.
            PlayerController.Close(); // in case it was already opened...

            try
            {
                // Read mediafile properties
                // (nom de fichier, durée, chemin complet, image d'aperçu, timecode de début, 
                //  type de flux, résolution, sur/sous échantillonnage du chroma, 
                //  codec, type d’interlacement, méta informations...)
                // known issue: if the file is the companion xtg, then the path is not
                // correctly set in the description
                // note that the encoder/decoder is opened, which means that mediainfo is
                // linked to the opened media (as far as players is concerned)...
                PlayerController.FillMediaDescription(filename); // also open the decoder
            }
            catch (MetadataLockException)
            {
                // A locked metadata file gets its own message. Any other failure is rethrown with
                // the original message appended.
                throw new Exception("The xml metadata file is currently used by another application." + Environment.NewLine + "Please try again later...");
            }
            catch (Exception ex)
            {
                throw new Exception("A problem occurred when trying to read the associated xml file:" + Environment.NewLine + ex.Message);
            }
        }
        /// <summary>
        /// UInt64.MaxValue means no timecode was requested. A growing file with no request opens
        /// live from field 0; a requested timecode opens at that field; otherwise the open starts
        /// at ShortIn.
        /// </summary>
        private ReturnValue OpenAtTc(string filename, ulong gotoTc)
        {
            ulong startField = 0;
            if (PlayerController.MediaDescription.IsGrowing && gotoTc == UInt64.MaxValue)
            {
                Args.Live = true;
            }
            else if (gotoTc != UInt64.MaxValue)
            {
                startField = gotoTc;
            }
            else
            {
                startField = PlayerController.MediaDescription.ShortIn;
            }
            // The displayed field type follows the SSM flag: "Both" when it is set and "Top"
            // otherwise. The setter rewrites the video configuration before the player opens.
            if (NavigationViewModel.IsSSM)
            {
                FieldTypeToDisplay = "Both";
            }
            else
            {
                FieldTypeToDisplay = "Top";
            }
            PlayerController.SetSSM(NavigationViewModel.IsSSM);
            // XT media is opened through the XTG path from the media description, while other
            // files are opened by their own path.
            string pathToOpen = Generic.IsXtMedia(filename) ? PlayerController.MediaDescription.XTGFullPath : filename;
            CLog.Log.AddLog("OpenAtTc(" + pathToOpen + ") at field " + startField.ToString() + " live=" + Args.Live.ToString());
            ReturnValue ret = PlayerController.Open(pathToOpen, Args.Live, startField);
            // The live flag and the requested timecode are cleared after every open, so
            // command-line values apply to the first open only.
            Args.Live = false;
            Args.GoToTC = string.Empty;
            return ret;
        }
        /// <summary>
        /// open the media or growing file
        /// </summary>
        /// <param name="filename">file path</param>
        /// <param name="gotoTcStr">the timecode at which we want to point at open</param>
        /// <returns>ReturnValue of the playerController</returns>
        public ReturnValue OpenMedia(string filename, string gotoTcStr)
        {
            GetMediaDescription(filename);
            ulong gotoTc = UInt64.MaxValue;
            if (!string.IsNullOrEmpty(gotoTcStr))
            {
                UInt64 vfc = TcConverters.ConvertFromStringToUInt64(gotoTcStr, (CIPRemoteConstants.LSM_Video)TimecodeConverter.ConvertVideoSystemToVideoStandart(PlayerController.MediaDescription.VideoSystem), CIPRemoteConstants.TC_TYPE.TC_USER);
                global::TimeCode tc = global::TimeCode.CreateTimeCodeFromUInt64(vfc);
                gotoTc = tc.ToFields();
            }
            return OpenAtTc(filename, gotoTc);
        }
        /// <summary>
        /// Open the media or growing file with TCin = gototc
        /// </summary>
        /// <param name="filename">file path</param>
        /// <param name="gotoTc">the tc where to point</param>
        /// <returns>ReturnValue of the playerController</returns>
        public ReturnValue OpenMedia(string filename, ulong gotoTc)
        {
            GetMediaDescription(filename);
            return OpenAtTc(filename, gotoTc);
        }

        /// <summary>
        /// The short In and Out points are clamped inside the media's TcIn..TcOut range and written
        /// back to the description. For example, with TcIn 100 and ShortIn 50, ShortIn becomes 100.
        /// They are then shown as the navigation markers.
        /// </summary>
        private void InitShortInOutMarkers()
        {
            if (PlayerController.MediaDescription.ShortIn < PlayerController.MediaDescription.TcIn)
            {
                PlayerController.MediaDescription.ShortIn = PlayerController.MediaDescription.TcIn;
            }

            if (PlayerController.MediaDescription.ShortOut > PlayerController.MediaDescription.TcOut)
            {
                PlayerController.MediaDescription.ShortOut = PlayerController.MediaDescription.TcOut;
            }
            // Ticket #1688 should draw in and out by default.
            NavigationViewModel.MarkInTc = PlayerController.MediaDescription.ShortIn;
            NavigationViewModel.MarkOutTc = PlayerController.MediaDescription.ShortOut;
            NavigationViewModel.MarkersVisible = true;
        }
        /// <summary>
        /// Ticket 1678
        /// </summary>
        private void CheckPassageOverMidnight()
        {
            var media = new global::TimeCode((byte)TimecodeConverter.getVideoStandart(PlayerController));
            media += (long)PlayerController.FirstTC;
            var firstTcTimeCode = new global::TimeCode((byte)TimecodeConverter.getVideoStandart(PlayerController));
            firstTcTimeCode += (long)PlayerController.LastTC;
            if (media.Day != firstTcTimeCode.Day)
            {
                CLog.Log.AddLog("Passage Over Midnight detected.");
                var day1 = new global::TimeCode((byte)TimecodeConverter.getVideoStandart(PlayerController));
                day1.AddDay(1);
                //we would never be here without this. We are entering if the firstTcTimeCode is in day1.
                if (PlayerController.MediaDescription.TcIn < PlayerController.FirstTC)
                {
                    PlayerController.MediaDescription.TcIn += day1.ToFields();
                    PlayerController.MediaDescription.ShortIn += day1.ToFields();
                    PlayerController.MediaDescription.TcOut += day1.ToFields();
                    PlayerController.MediaDescription.ShortOut += day1.ToFields();
                }
            }
        }

        /// <summary>
        /// The visibility and busy flags are set together, so the indicator is both shown and
        /// animating, or neither.
        /// </summary>
        private void ShowBusyIndicator(bool showed)
        {
            BusyIndicatorVisible = showed ? Visibility.Visible : Visibility.Collapsed;
            BusyIndicatorBusy = showed;
        }

        /// <summary>
        /// A string is trimmed, and an empty one is returned as is. The keys RecentFile1 to
        /// RecentFile3 are swapped for the stored paths, and any other string is treated as a path.
        /// A non-string parameter opens the file dialog.
        /// </summary>
        private string GetFilenameToOpen(object param)
        {
            string filename = null;
            if (param is string)
            {
                filename = ((string)param).Trim();
                if (string.IsNullOrEmpty(filename))
                {
                    CLog.Log.AddLog("Error. ExecuteOpenFileCommand cannot open a file with an empty path.");
                    return filename;
                }
                // The switch uses the untrimmed parameter, so a key with surrounding spaces falls
                // to default and is used as a trimmed path.
                switch ((string)param)
                {
                    case "RecentFile1":
                        filename = RecentFile1;
                        break;
                    case "RecentFile2":
                        filename = RecentFile2;
                        break;
                    case "RecentFile3":
                        filename = RecentFile3;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                filename = _windowManager.OpenFileDialog();
            }
            return filename;
        }
        /// <summary>
        /// The flag is cleared at the start of each drag-over. It is set only for a non-empty file
        /// list, or for text that passes IsXtMedia, and those cases also set the Copy effect and
        /// mark the event handled.
        /// </summary>
        private void ExecuteDragOvercommand(object param)
        {
            m_IsValidFileDropped = false;
            if(param is DragEventArgs ){
                DragEventArgs e = (DragEventArgs) param;
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                    if (files == null)
                    {
                        e.Effects = DragDropEffects.None;
                        e.Handled = false;
                        return;
                    }
                    else if (files.Length == 0)
                    {
                        e.Effects = DragDropEffects.None;
                        e.Handled = false;
                        return;
                    }
                    else
                    {
                        m_IsValidFileDropped = true;
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }
                else if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    string GoToData = e.Data.GetData(DataFormats.Text).ToString();
                    if (Generic.IsXtMedia(GoToData))
                    {
                        m_IsValidFileDropped = true;
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }

            }
        }

        /// <summary>
        /// Only the first dropped file is opened. When there is no file list, the text data is
        /// opened only if it is XT media.
        /// </summary>
        private void ExecuteDropcommand(object param)
        {
            if(param is DragEventArgs)
            {
                DragEventArgs e =(DragEventArgs) param;
                string[] files = null;
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    files = e.Data.GetData(DataFormats.FileDrop) as string[];
                    if (files == null)
                    {
                        return;
                    }
                    else if (files.Length == 0)
                    {
                        return;
                    }
                    ExecuteOpenFileCommand(files[0]);
                }
                else
                {
                    string pathToOpen = e.Data.GetData(DataFormats.Text).ToString();
                    if (Generic.IsXtMedia(pathToOpen))
                    {
                        ExecuteOpenFileCommand(pathToOpen);
                    }
                }
            }
        }
        private void ExecuteAboutCommand()
        {
            _windowManager.ShowAboutView();
        }

        /// <summary>
        /// Exit is logged and then handled exactly like a window close, including the check for
        /// metadata editing.
        /// </summary>
        private void ExecuteExitCommand(object param)
        {
            CLog.Log.AddLog("User clicked on the Exit menu...");
            CLog.Log.DoWriteLog();
            ExecuteClosingcommand(param);
        }

        /// <summary>
        /// The application callback runs only when the parameter is a NotFullScreen window and a
        /// callback exists. The window's size and position are saved before the callback is
        /// invoked.
        /// </summary>
        private void ExecuteClosingcommand(object param)
        {
            if (_isEditing)
            {
                _dialogService.Show("Before closing the application," + Environment.NewLine + "please leave the metadata edition.", "Error", MessageBoxImage.Error, MessageBoxButton.OK);
                return;
            }
            if (param is Window && _closeApplicationCallBack != null && param is NotFullScreen)
            {
                Window wi = (Window)param;
                SaveUserSettings(wi);
                CLog.Log.AddLog("Not full screen window closing. Size is h={0}, w={1}. Position is left={2}, top={3};", wi.ActualHeight, wi.ActualWidth, wi.Left, wi.Top);
                _closeApplicationCallBack();
            }
        }
        
        /// <summary>
        /// The rendered ActualHeight and ActualWidth are saved, not the requested size, together
        /// with the timecode kind and the VU-meter layout.
        /// </summary>
        private void SaveUserSettings(Window sender)
        {
            CLog.Log.AddLog("Saving User Settings...");
            UserSettings.Instance.Left = sender.Left;
            UserSettings.Instance.Top = sender.Top;
            UserSettings.Instance.Height = sender.ActualHeight;
            UserSettings.Instance.Width = sender.ActualWidth;
            UserSettings.Instance.TimeCodeKind = NavigationViewModel.TimecodeKind.ToString();
            UserSettings.Instance.VerticalAudioMetersAlignment = VerticalAudioMetersAlignment;
            UserSettings.Instance.HorizontalAudioMetersAlignment = HorizontalAudioMetersAlignment;
            UserSettings.Instance.ShowVU = ShowVU;
            UserSettings.Instance.Save();
        }
        /// <summary>
        /// close the file if an application is opened
        /// </summary>
        //call this method from MainWindowViewRelayHelper when we got a message trough the Messenger
        public async void ExecuteCloseFileCommand()
        {
            await ExecuteCloseFileCommandAsync();
        }
        /// <summary>
        /// CloseFile is marshalled onto the main window's dispatcher. Afterwards, a controller that
        /// still reports open is logged as an error.
        /// </summary>
        public async Task ExecuteCloseFileCommandAsync( )
        {
            try
            {
                if (_isEditing)
                {
                    _dialogService.Show("Before closing the application," + Environment.NewLine + "please leave the metadata edition.", "Error", MessageBoxImage.Error, MessageBoxButton.OK);
                    return;
                }
                else
                {
                    await System.Windows.Application.Current.MainWindow.Dispatcher.InvokeAsync(() => CloseFile());
                }
            }
            catch (Exception ex)
            {
                CLog.Log.AddException(ex);
                CLog.Log.DoWriteLog();
            }
            finally
            {
                if (PlayerController.IsOpen)// asynchronous call...
                {
                    CLog.Log.AddLog("Error. PlayerController still open after a close file command...");
                    CLog.Log.DoWriteLog();
                }
            }
        }
        /// <summary>
        /// The view state is reset only when the controller returns RV_OK. The navigation goes back
        /// to zero, the markers are hidden, and a CloseMedia message tells other views.
        /// </summary>
        private void CloseFile()
        {
            CLog.Log.AddLog("Closing file...");
            ReturnValue ret = PlayerController.Close();
            if (ret == ReturnValue.RV_OK)
            {
                NavigationViewModel.GoToTimeCode = "00:00:00:00";
                MediaLoaded = false;
                RaisePropertyChanged("RemainingDuration");
                MediaFullPath = Messages.Instance.NoMediaOpen;
                NavigationViewModel.IsSSM = false;
                NavigationViewModel.MarkersVisible = false;
                NavigationViewModel.ShortInOutSettersVisible = false;
                RaisePropertyChanged("VideoActualSize");
                MessengerInstance.Send<bool>(true, MVVMLightMessagesEnum.CloseMedia);
            }
        }
        /// <summary>
        /// A new field type is applied by reopening the current media at its current position,
        /// converted to a user timecode string.
        /// </summary>
        private async void ExecuteFieldSelectionCommand(object param)
        {
            if (param != null && param is string && string.IsNullOrEmpty((string)param) == false)
            {
                FieldTypeToDisplay = (string)param;
                string goToTc = TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, PlayerController.CurrentTC, VideoTimecodeKind.VTK_USER);
                await OpenFileAsync(PlayerController.MediaDescription.FullPath, goToTc);
            }
        }
        #endregion

        /// <summary>
        /// The setter acts only on a change. It removes "--skipfield" before "-skipfield", so that
        /// removing the shorter form cannot leave a stray dash. "Top" and any unrecognised value
        /// add " -skipfield" with the TOP field and skipping on; "Bottom" and "Both" turn skipping
        /// off. The config string is written before the field settings.
        /// </summary>
        public string FieldTypeToDisplay
        {
            get
            {
                return _fieldTypeToDisplay;
            }
            set
            {
                if (_fieldTypeToDisplay != value)
                {
                    var videoParam = PlayerController.GetConfig("videoparams");
                    //remove existing skip field
                    videoParam = videoParam.Replace("--skipfield", "");
                    videoParam = videoParam.Replace("-skipfield", "");
                    FieldType type = PlayerController.VideoConfig.FieldType;
                    bool skip = PlayerController.VideoConfig.IsSkipField;
                    switch (value)
                    {
                        case "Top":
                        default:
                            {
                                videoParam += " -skipfield";
                                type = FieldType.TOP;
                                skip = true;
                                MenuItemExtensions.SetMenuItemChecked("FieldMenuGroup", "Top", true);
                                break;
                            }
                        case "Bottom":
                            {
                                type = FieldType.BOT;
                                skip = false;
                                MenuItemExtensions.SetMenuItemChecked("FieldMenuGroup", "Bottom", true);
                                break;
                            }
                        case "Both":
                            {
                                type = FieldType.BOTH;
                                skip = false;
                                MenuItemExtensions.SetMenuItemChecked("FieldMenuGroup", "Both", true);
                                break;
                            }
                    }
                    PlayerController.SetConfig("videoparams", videoParam);
                    PlayerController.VideoConfig.FieldType = type;
                    PlayerController.VideoConfig.IsSkipField = skip;

                    _fieldTypeToDisplay = value;
                }
            }
        }
        #region not relayed commands
        /// <summary>
        /// The parameter must be a VideoTimecodeKind member name. An unknown name throws in
        /// Enum.Parse and is logged, leaving the kind unchanged.
        /// </summary>
        private void ExecuteTimeCodeKindCommand(object param)
        {
            if (param == null || (param is string) == false || string.IsNullOrEmpty((string)param)) return;

            try
            {
                NavigationViewModel.TimecodeKind = (VideoTimecodeKind)Enum.Parse(typeof(VideoTimecodeKind), (string)param);
                RaisePropertyChanged("IsLegacy");
                RaisePropertyChanged("IsTOD");
                RaisePropertyChanged("IsUser");
            }
            catch (Exception ex)
            {
                CLog.Log.AddException(ex);
            }
        }

        private void ExecuteShowVolumeCmd()
        {
            // The setter's change check still applies, so toggling always raises a notification.
            VolumePopupOpen ^= true;//toggle
        }

        private void ExecuteShowMonitor()
        {
            // The backing field is flipped directly and the notification is raised by hand.
            m_ShowMonitor ^= true;//toggle
            RaisePropertyChanged("ShowMonitor");
        }

        private void ExecuteShowVU()
        {
            // This only hides the meters. They are shown again through VuMetersPositionCommand.
            ShowVU = false;
        }
        /// <summary>
        /// A non-string parameter throws on the cast. A null parameter or an unknown name falls
        /// back to bottom-right. Choosing any position also shows the meters.
        /// </summary>
        private void ExecuteVuMetersPositionCommand(object param)
        {
            var str = (string)param;
            CLog.Log.AddLog("Setting Vu meters pos to " + str);
            switch (str)
            {
                case "BottomRight":
                    VerticalAudioMetersAlignment = "Bottom";
                    HorizontalAudioMetersAlignment = "Right";
                    break;
                case "TopLeft":
                    VerticalAudioMetersAlignment = "Top";
                    HorizontalAudioMetersAlignment = "Left";
                    break;
                case "TopRight":
                    VerticalAudioMetersAlignment = "Top";
                    HorizontalAudioMetersAlignment = "Right";
                    break;
                case "BottomLeft":
                    VerticalAudioMetersAlignment = "Bottom";
                    HorizontalAudioMetersAlignment = "Left";
                    break;
                default:
                    VerticalAudioMetersAlignment = "Bottom";
                    HorizontalAudioMetersAlignment = "Right";
                    break;
            }
            ShowVU = true;
        }

        /// <summary>
        /// raise property changed for SendAudioPowerMsg
        /// </summary>
        public void TriggerRaisePropertyChanged(string eventName)
        {
            RaisePropertyChanged(eventName);
        }

        #endregion
        #region Player controller event handling
        /// <summary>
        /// MediaDescription changes are forwarded through the messenger to update In and Out.
        /// IsGrowing is re-raised, the known names that need no action are ignored, and any other
        /// name is logged.
        /// </summary>
        private void playerController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "MediaDescription":
                    MessengerInstance.Send<MediaDescription>(PlayerController.MediaDescription, MVVMLightMessagesEnum.UpdateInOut);
                    break;
                case "CurrentTC":
                    if (_VideoCallBackCalled != null)
                    {
                        // The IsSet check stops signalling once the count reaches zero, because
                        // CountdownEvent.Signal throws when called past zero. Ticks that come
                        // while the controller is not open are not counted.
                        if (_VideoCallBackCalled.IsSet == false && PlayerController.IsOpen == true)
                        {
                            _VideoCallBackCalled.Signal();
                        }
                    }
                    break;
                case "IsGrowing":
                    RaisePropertyChanged("IsGrowing");
                    break;
                case "Gain":
                case "AudioConfig":
                case "State":
                case "FirstTC":
                case "LastTC":
                case "Duration":
                    break;
                default:
                    CLog.Log.AddLog("Property \"{0}\" not implemented in void playerController_PropertyChanged(object sender, PropertyChangedEventArgs e)", e.PropertyName);
                    CLog.Log.DoWriteLog();
                    break;
            }
        }
        #endregion
    }
}
