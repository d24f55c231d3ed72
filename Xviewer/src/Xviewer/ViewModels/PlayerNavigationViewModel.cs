/*
 * Drives the transport controls of a media player view by wrapping an IPlayerController and
 * exposing MVVM Light commands and bindable properties for play and pause, speed jog, frame
 * stepping, shuttle-bar seeking, mark in and out, and timecode display. Player PropertyChanged
 * events are turned into change notifications for the derived strings, and the slider is kept in
 * step with the real player state. Every speed change goes through the SpeedSlider setter, which
 * calls the player and throws when the player fails. The speed indicator text is rewritten by
 * NavigationSpeedManager through a ref to _speedIndicator, so each such call is followed by a
 * manual RaisePropertyChanged. Rapid shuttle-bar moves are merged into one background fetch chain,
 * and mark changes are exchanged with other view models through the messenger.
 */
using TORBETOR.Player.WPF;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Xviewer.Converters;
using Xviewer.Helper;
using Xviewer.Log;
using Xviewer.Services;
using Xviewer.Views;

namespace Xviewer.ViewModels
{
    /// <summary>
    /// MainViewModel is not set by the constructor, so it must be assigned before anything that
    /// uses it runs: the IsGrowing branch, ExecuteFastPlay, and the automation members at the end
    /// of the class.
    /// </summary>
    public class PlayerNavigationViewModel : ViewModelBase, IFullNavigationViewModel, IAutomatedViewModel, INavigationViewModel
    {
        #region members
		
        /// <summary>
        /// Shows the mark-in and mark-out range errors and, through the Error handler wired in the
        /// constructor, the errors the player reports.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Used only to ask for the snapshot target path.
        /// </summary>
        private IWindowManager _windowManager;
        
        #endregion
		
        #region call_backs
        /// <summary>
        /// Maps player property names to this view model's notifications. A name with no case here
        /// is logged and flushed right away, so new player properties show up in the log until they
        /// are handled.
        /// </summary>
        void playerController_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
            switch (e.PropertyName)
                {
                // The SpeedSlider setter throws when a player call fails, and the empty catch
                // stops that exception from escaping the event handler.
                case "State":
                    try {
                        switch (PlayerController.State)
                            {
                            // Updates the slider to match the real player state. The SpeedSlider
                            // setter skips its Play, ReversePlay and Pause calls when the state
                            // already matches, so this does not start a second command.
                            case PlayerStateEnum.Play:
                                SpeedSlider = 1.0f;
                                break;
                            case PlayerStateEnum.Rewind:
                                SpeedSlider = -1.0f;
                                break;
                            // Only the indicator text is reset here, so the slider keeps whatever
                            // fast speed it was set to.
                            case PlayerStateEnum.Wind: _navigationSpeedManager.Pause(ref _speedIndicator);
                                RaisePropertyChanged("SpeedIndicator");
                               break;
                            case PlayerStateEnum.Pause:
                                _navigationSpeedManager.Pause(ref _speedIndicator);
                                SpeedSlider = 0.0f;
                                RaisePropertyChanged("SpeedIndicator");
                                break;
                            // Recording states leave both the slider and the indicator as they
                            // are.
                            case PlayerStateEnum.StopRecording:
                                break;
                            case PlayerStateEnum.Recording:
                                break;
                            // Any other state, such as a stopped player, resets only the indicator
                            // and leaves the slider value alone.
                            default:
                                _navigationSpeedManager.Pause(ref _speedIndicator);
                                RaisePropertyChanged("SpeedIndicator");
                                break;
                            }
                        }
                    catch (System.Exception) {
                        
                        }
                   break;

                // Treats the clip as finished when the media description still says growing but
                // the controller no longer does. Both growing flags are cleared, and
                // ShortInOutRangeChanged tells listeners to re-read the range. The three
                // notifications below are raised whether or not that branch ran.
                case "IsGrowing":
                    if (PlayerController.MediaDescription.IsGrowing && !PlayerController.IsGrowing)
                        {
                        PlayerController.MediaDescription.IsGrowing = MainViewModel.IsGrowing = false;
                        // Keeps the mark-out inside the final clip. For example, with MarkOutTc at
                        // 5000 and a final LastTC of 4800, MarkOutTc becomes 4800.
                        if (MarkOutTc>PlayerController.LastTC)
                            MarkOutTc = PlayerController.LastTC;

                        MessengerInstance.Send(true, MVVMLightMessagesEnum.ShortInOutRangeChanged);
                        }

                    RaisePropertyChanged("PlayerController");
                    RaisePropertyChanged("RemainingDuration");
                    RaisePropertyChanged("Duration");
                    break;

                // Duration is LastTC minus FirstTC, so a change to any of these three makes it
                // stale. Raising "PlayerController" makes bindings that go through the controller
                // re-read as well.
                case "FirstTC":
                case "LastTC":
                case "Duration":
                    RaisePropertyChanged("PlayerController");
                    RaisePropertyChanged("Duration");
                    break;
                // These three values depend on the playhead. The notifications are skipped while
                // no media is open.
                case "CurrentTC":
                    if (PlayerController.IsOpen)
                        {
                        RaisePropertyChanged("GoToTimeCode");
                        RaisePropertyChanged("RemainingDuration");
                        RaisePropertyChanged("ShuttleBarPosition");
                        }
                    break;
                // Listed here only so that these known properties skip the default branch's log
                // entry.
                case "MediaDescription":
                case "Gain":
                case "AudioConfig":
                    break;
                default:
                    CLog.Log.AddLog("Property \"{0}\" not implemented in void playerController_PropertyChanged(object sender, PropertyChangedEventArgs e)", e.PropertyName);
                    CLog.Log.DoWriteLog();
                    break;
                }
            }
        #endregion call_backs

        #region relay_commands

        /// <summary>
        /// Initialise command
        /// </summary>
        private void SetUpRelayCommands() {
            PlayPauseButtonDownCommand = new RelayCommand<EventArgs>(
                       (x) => ExecutePlayPauseButtonDownCommand(x),
                       (x) => true);                                                    // always enabled

            GoToStartCommand = new RelayCommand(
                       () => ExecuteGoToStartCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));                  // enabled if player open

            GoToEndCommand = new RelayCommand(
                       () => ExecuteGoToEndCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));

            // The parameter is converted with the invariant culture, so a XAML value such as
            // "0.33" parses the same on every locale.
            FastPlay = new RelayCommand<object>(
                       (x) => ExecuteFastPlay(Convert.ToDouble(x, CultureInfo.InvariantCulture)),
                       (x) => ViewModelsUtil.IsOpen(PlayerController));

            FastRewindCommand = new RelayCommand(
                       () => ExecuteFastRewindCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));

            PreviousFrameCommand = new RelayCommand(
                       () => ExecutePreviousFrameCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));

            FastForwardCommand = new RelayCommand(
                       () => ExecuteFastForwardCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));

            // Back-to-live is enabled only while the media description reports growing media.
            BackToLiveCommand = new RelayCommand(
                       () => ExecuteBackToLiveCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController) && PlayerController.MediaDescription.IsGrowing);

            NextFrameCommand = new RelayCommand(
                       () => ExecuteNextFrameCommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));
 
            MarkInCommand = new RelayCommand(
                       ()=> ExecuteMarkInCommand());

            MarkOutCommand = new RelayCommand(
                       () => ExecuteMarkOutCommand());
 
            SpeedJogValueChangedCommand = new RelayCommand<EventArgs>(
                       (param) => ExecuteSpeedJogValueChangedcommand(param),
                       (x) => true);                                                        // always enabled

		    SpeedJogPreviewMouseUpcommand = new RelayCommand(
                       () => ExecuteSpeedJogPreviewMouseUpcommand(),
                       () => true);

            ShuttleBarMouseLeftButtonUp = new RelayCommand(
                       () => ExecuteShuttleBarMouseLeftButtonUpcommand(),
                       () => ViewModelsUtil.IsOpen(PlayerController));

            SnapShotCommand = new RelayCommand(
                      () => ExecuteSnapShotCommand(),
                      () => ViewModelsUtil.IsOpen(PlayerController));
            }

        public ICommand GoToStartCommand { get; set; }
        public ICommand GoToEndCommand { get; set; }
        public ICommand FastRewindCommand { get; set; }
        public ICommand PreviousFrameCommand { get; set; }
        public ICommand FastForwardCommand { get; set; }
        public ICommand BackToLiveCommand { get; set; }
        public ICommand NextFrameCommand { get; set; }
        public ICommand MarkInCommand { get; set; }
        public ICommand MarkOutCommand { get; set; }
        public ICommand SpeedJogDoubleClickCommand { get; set; }
        public ICommand PlayPauseButtonDownCommand { get; set; }
        public ICommand SpeedJogValueChangedCommand { get; set; }
        public ICommand SpeedJogPreviewMouseUpcommand { get; set; }
        public ICommand ShuttleBarMouseLeftButtonUp { get; set; }
        public ICommand SnapShotCommand { get; set; }
        public ICommand FastPlay { get; set; }
        #endregion relay_commands
    
        #region destructors
        /// <summary>
        /// Runs when the view model is collected, on the finalizer thread. It hands
        /// ViewModelsUtil.AsyncRun the same task name the shuttle bar uses, with no action.
        /// </summary>
        ~PlayerNavigationViewModel() {
            ViewModelsUtil.AsyncRun("ShuttleBarFetch", null);
            }
        #endregion

        #region properties

        /// <summary>
        /// Public field whose methods take _speedIndicator by ref and rewrite the indicator text
        /// directly. That bypasses the SpeedIndicator setter, so every caller raises
        /// "SpeedIndicator" itself.
        /// </summary>
        public NavigationSpeedManager _navigationSpeedManager = new NavigationSpeedManager();
        public IPlayerController PlayerController { get; private set; }
        public MetadataViewModel MetadataViewModel { get; private set; }
        public ViewModel MainViewModel { get; set; }
        private bool _showNavigationPanel = true;
        /// <summary>
        /// Last requested speed: 1 is play, -1 is reverse play, 0 is pause, and any other value is
        /// a fast speed whose sign gives the direction.
        /// </summary>
        float _speedJogValue;
        /// <summary>
        /// Public backing field of IsSSM. Writing the field directly raises no notification.
        /// </summary>
        public bool isSSM = false;
        private bool shortInOutSettersVisible = false;
        private bool markersVisible;
        /// <summary>
        /// Mark positions are kept in legacy timecode units, the same units as CurrentTC, so they
        /// can be compared with it directly. Only the ...Str properties convert them to the
        /// selected kind.
        /// </summary>
        private ulong markInTc;
        private ulong markOutTc;

        /// <summary>
        /// Exposes the shared SerializedMessages instance for binding.
        /// </summary>
        public SerializedMessages.Messages Messages
            {
            get
                {
                return SerializedMessages.Messages.Instance;
                }
            }
        
        /// <summary>
        /// Remaining time is LastTC minus CurrentTC in legacy units. For example, LastTC 1000 and
        /// CurrentTC 250 give 750, which is then formatted. When no media is open, the fixed zero
        /// string is returned.
        /// </summary>
        public string RemainingDuration
            {
            get
                {
                string tc = "00:00:00:00";
                if (PlayerController.IsOpen)
                    {
                    ulong remainingLegacy = PlayerController.LastTC-PlayerController.CurrentTC;
                    tc = TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, remainingLegacy, VideoTimecodeKind.Legacy);
                    }
                return tc;
                }
            }

        public bool ShowNavigationPanel
            {
            get
                {
                return _showNavigationPanel;
                }
            set
                {
                if (value != _showNavigationPanel)
                    {
                    _showNavigationPanel = value;
                    RaisePropertyChanged("ShowNavigationPanel");
                    }
                }
            }

        /// <summary>
        /// While no media is open the getter returns 0, so the slider rests at the center, but the
        /// stored value is kept for when media opens again.
        /// </summary>
        public float SpeedSlider
            {
            get
                {
                if (PlayerController.IsOpen)
                    return _speedJogValue;
                return 0.0f;
                }
            set
                {
                // Writing the current value does nothing at all: no player call and no
                // notification.
                if (value != _speedJogValue)
                    {
                    ReturnValue rv = ReturnValue.Success;
                    // Kept so the field can be rolled back if the player rejects the change.
                    float old = _speedJogValue;
                    _speedJogValue = value;

                    // Only exactly 1, -1 and 0 select play, reverse play or pause, and each is
                    // skipped when the player is already in that state. Every other value is a
                    // fast speed: 2.0 calls FastForward(2.0), and -0.5 calls FastRewind(0.5) with
                    // the sign removed.
                    if (value == 1f)
                        {
                        if (PlayerController.State != PlayerStateEnum.Play)
                            rv = PlayerController.Play();
                        }
                    else if (value == -1f)
                        {
                        if (PlayerController.State != PlayerStateEnum.Rewind)
                            rv = PlayerController.ReversePlay();
                        }
                    else if (value == 0f)
                        {
                        if (PlayerController.State != PlayerStateEnum.Pause)
                            rv = PlayerController.Pause();
                        }
                    else
                        {
                        if (value > 0f)
                            {
                            rv = PlayerController.FastForward(value);
                            }
                        else if (value < 0f)
                            {
                            rv = PlayerController.FastRewind(-value);
                            }
                        }
                    // On failure the old value is restored before throwing, so the slider never
                    // shows a speed the player refused. Every call site in this class wraps this
                    // setter in a try/catch.
                    if (rv == ReturnValue.Success)
                        RaisePropertyChanged("SpeedSlider");
                    else
                        {
                        _speedJogValue = old;
                        throw new System.Exception("PlayerController error");
                        }
                    }
                }
            }

        /// <summary>
        /// The setter notifies only on an actual change. Most code in this class writes
        /// _speedIndicator by ref instead and raises the notification by hand.
        /// </summary>
        public string SpeedIndicator
            {
            get
                {
                return _speedIndicator;
                }
            set
                {
                if (value != _speedIndicator)
                    {
                    _speedIndicator = value;
                    RaisePropertyChanged("SpeedIndicator");
                    }
                }
            }
        private string _speedIndicator = "0%";

        public bool IsSSM
            {
            get
                {
                return isSSM;
                }
            set
                {
                if (value != isSSM)
                    {
                    isSSM = value;
                    RaisePropertyChanged("IsSSM");
                    }
                }
            }

        /// <summary>
        /// A change is accepted only when App.licenseType is extended. Otherwise the value is
        /// dropped with no notification, so the setters stay hidden. The value is normally pushed
        /// through the ShortInOutSettersChanged message.
        /// </summary>
        public bool ShortInOutSettersVisible
            {
            get
                {
                return shortInOutSettersVisible;
                }
            set
                {
                if(shortInOutSettersVisible!= value)
                    {
                    if (App.licenseType == App.LicenseType.extended)
                        {
                        shortInOutSettersVisible = value;
                        RaisePropertyChanged("ShortInOutSettersVisible");
                        }
                    }
                }
            }

        public bool MarkersVisible
            {
            get
                {
                return markersVisible;
                }
            set
                {
                if (markersVisible != value)
                    {
                    markersVisible = value;
                    RaisePropertyChanged("MarkersVisible");
                    }
                }
            }

        /// <summary>
        /// Also raises MarkInTcStr, because that string is derived from this value.
        /// </summary>
        public ulong MarkInTc
            {
            get
                {
                return markInTc;
                }
            set
                {
                if (markInTc != value)
                    {
                    markInTc = value;
                    RaisePropertyChanged("MarkInTc");
                    RaisePropertyChanged("MarkInTcStr");
                    }
                }
            }
        /// <summary>
        /// Converts the stored legacy value into the selected timecode kind and formats it in that
        /// kind. The TimecodeKind setter re-raises it whenever the kind changes.
        /// </summary>
        public string MarkInTcStr
            {
            get
                {
                ulong legacy = TimecodeConverter.ConvertTcToAnotherTcKind(PlayerController, markInTc, VideoTimecodeKind.Legacy, _timecodeKind);
                return TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, legacy, _timecodeKind);
                }
            }

        /// <summary>
        /// Also raises MarkOutTcStr, because that string is derived from this value.
        /// </summary>
        public ulong MarkOutTc
            {
            get
                {
                return markOutTc;
                }
            set
                {
                if (markOutTc != value)
                    {
                    markOutTc = value;
                    RaisePropertyChanged("MarkOutTc");
                    RaisePropertyChanged("MarkOutTcStr");
                    }
                }
            }

        public string MarkOutTcStr
            {
            get
                {
                ulong legacy = TimecodeConverter.ConvertTcToAnotherTcKind(PlayerController, markOutTc, VideoTimecodeKind.Legacy, _timecodeKind);
                return TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, legacy, _timecodeKind);
                }
            }

        /// <summary>
        /// Runs on the NewMediaOpened message, and refreshes only the remaining-duration text.
        /// </summary>
        private void ResetGUI()
            {
            RaisePropertyChanged("RemainingDuration");
            }
        #endregion properties

        #region constructor
        /// <summary>
        /// PlayerController is assigned before the player events are subscribed and before the
        /// commands are built, because the handlers and CanExecute lambdas read it.
        /// MessengerInstance is set before the Register calls that use it.
        /// </summary>
        public PlayerNavigationViewModel(IPlayerController playerController, MetadataViewModel metadataViewModel, IDialogService dialogService, IWindowManager windowManager, IMessenger messenger)
            {
            _dialogService = dialogService;
            PlayerController = playerController;
            MetadataViewModel = metadataViewModel;
            MessengerInstance = messenger;
            PlayerController.PropertyChanged += playerController_PropertyChanged;
            PlayerController.Error += (sender, e) => ViewModelsUtil.PlayerController_Error(_dialogService, sender, e);

            _windowManager = windowManager;

            SetUpRelayCommands();
            MessengerInstance.Register<bool>(this, MVVMLightMessagesEnum.CancelShortInOutRange, v => ExecuteMarkCancelCommand());
            MessengerInstance.Register<bool>(this, MVVMLightMessagesEnum.ShortInOutSettersChanged, v => ShortInOutSettersVisible = v);
            MessengerInstance.Register<bool>(this, MVVMLightMessagesEnum.NewMediaOpened, v => ResetGUI());
            }
        #endregion constructor

        #region execute relay_commands

        /// <summary>
        /// Jumps to the mark-in only when one is set away from the media start and the playhead is
        /// past it; otherwise it goes to the start. For example, with FirstTC 0, MarkInTc 100 and
        /// CurrentTC 300 it goes to 100. Pressing again at 100 is no longer past the mark, so it
        /// goes to the start.
        /// </summary>
        public void ExecuteGoToStartCommand()
            {
            ReturnValue rv = ReturnValue.Success;
            if ((MarkInTc != PlayerController.FirstTC) && (PlayerController.CurrentTC>MarkInTc))
                {
                rv = PlayerController.GoToTC(MarkInTc);
                }
            else
                {
                rv = PlayerController.GotoStart();
                }
            // A successful seek resets the indicator through the speed manager. The success log
            // line is only buffered here, while a failure is flushed at once.
            if (rv == ReturnValue.Success)
                {
                _navigationSpeedManager.Pause(ref _speedIndicator);
                RaisePropertyChanged("SpeedIndicator");
                CLog.Log.AddLog("Go to Start.");
                }
            else
                {
                CLog.Log.AddLog("Error. Player controller returned error \"{0}\" on GotoStart", rv);
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// Mirror of go-to-start with the mark-out, except that growing media always goes to the
        /// real end. For example, with MarkOutTc 900, LastTC 1000 and CurrentTC 300 it goes to 900,
        /// and a second press from 900 calls GotoEnd.
        /// </summary>
        public void ExecuteGoToEndCommand()
            {
            ReturnValue rv = ReturnValue.Success;
            if ((MarkOutTc != PlayerController.LastTC) && (PlayerController.CurrentTC<MarkOutTc) && !PlayerController.IsGrowing)
                {
                rv = PlayerController.GoToTC(MarkOutTc);
                }
            else
                {
                rv = PlayerController.GotoEnd();
                }
            if (rv == ReturnValue.Success)
                {
                _navigationSpeedManager.Pause(ref _speedIndicator);
                RaisePropertyChanged("SpeedIndicator");
                CLog.Log.AddLog("Go to End.");
                }
            else
                {
                CLog.Log.AddLog("Error. Player controller returned error \"{0}\" on GotoEnd", rv);
                CLog.Log.DoWriteLog();
                }

            }

        /// <summary>
        /// When the SSM icon is visible, moving into or out of speed 0.33 (either sign) toggles
        /// IsSSM and reopens the current media at the current timecode before the speed is applied.
        /// The test is an exact double comparison, so 0.33 parsed from "0.33" matches but 0.330001
        /// does not.
        /// </summary>
        public void ExecuteFastPlay(double playspeed)
            {
            try
                {
                if (MetadataViewModel.IsSSMIconVisible)
                    {
                    if (!IsSSM && Math.Abs(playspeed) == 0.33)
                        {
                        IsSSM = true;
                        MainViewModel.OpenMedia(PlayerController.MediaDescription.FullPath, PlayerController.CurrentTC);
                        }
                    else if (IsSSM && Math.Abs(playspeed) != 0.33)
                        {
                        IsSSM = false;
                        MainViewModel.OpenMedia(PlayerController.MediaDescription.FullPath, PlayerController.CurrentTC);
                        }
                    }
                // A rejected speed is swallowed here so that the log line below is still written.
                // Exceptions from OpenMedia reach the outer catch, and the finally block always
                // flushes the log.
                try
                    {
                    SpeedSlider = (float)playspeed;
                    RaisePropertyChanged("SpeedIndicator");
                    }
                catch (System.Exception)
                    {
                    //ignored
                    }
                CLog.Log.AddLog("Fast Play {0}", playspeed.ToString());
                }
            catch (System.Exception e)
                {
                CLog.Log.AddException(e);
                }
            finally
                {
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// The speed manager picks the next rewind step and updates the indicator text. The
        /// returned speed then goes through SpeedSlider, whose value decides which player call is
        /// made.
        /// </summary>
        public void ExecuteFastRewindCommand()
            {
            try
                {
                float speed = _navigationSpeedManager.FastRewind(ref _speedIndicator);
                SpeedSlider = speed;
                RaisePropertyChanged("SpeedIndicator");
                CLog.Log.AddLog("Fast Rewind {0}", _speedIndicator);
                }
            catch (System.Exception)
                {
                //ignored
                }
            finally
                {
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// Same flow as fast rewind, using the speed manager's forward step.
        /// </summary>
        public void ExecuteFastForwardCommand()
            {
            try
                {
                float speed = _navigationSpeedManager.FastForward(ref _speedIndicator);
                SpeedSlider = speed;
                RaisePropertyChanged("SpeedIndicator");
                CLog.Log.AddLog("Fast Forward {0}", _speedIndicator);
                }
            catch (System.Exception)
                {
                //ignored
                }
            finally
                {
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// The GotoEnd result is not checked. Playback then resumes at normal speed, with the
        /// indicator set by the speed manager's Play.
        /// </summary>
        public void ExecuteBackToLiveCommand()
            {
            PlayerController.GotoEnd();
            try
                {
                SpeedSlider = 1;
                _navigationSpeedManager.Play(ref _speedIndicator);
                RaisePropertyChanged("SpeedIndicator");
                }
            catch (System.Exception)
                {
                //ignored
                }
            finally
                {
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// Reads the WinForms keyboard state at the moment the command runs: holding Control steps
        /// 10 frames, otherwise 1.
        /// </summary>
        public void ExecutePreviousFrameCommand()
            {
            int steps = (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control) ? 10 : 1;
            ExecutePreviousFramesCommand(steps);
            }

        /// <summary>
        /// On success the indicator is reset through the speed manager. On failure the player's
        /// return value is logged and flushed.
        /// </summary>
        public void ExecutePreviousFramesCommand(int steps)
            {
            ReturnValue rv = PlayerController.PreviousFrame(steps);
            if (rv == ReturnValue.Success)
                {
                _navigationSpeedManager.Pause(ref _speedIndicator);
                RaisePropertyChanged("SpeedIndicator");
                CLog.Log.AddLog("Previous Frame.");
                }
            else
                {
                CLog.Log.AddLog("Error. Player controller returned error \"{0}\" on PreviousFrame", rv);
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// Same Control-key rule as the previous-frame command: 10 frames with Control held,
        /// otherwise 1.
        /// </summary>
        public void ExecuteNextFrameCommand()
            {
            int steps = (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control) ? 10 : 1;
            ExecuteNextFramesCommand(steps);
            }

        public void ExecuteNextFramesCommand(int steps)
            {
            ReturnValue rv = PlayerController.NextFrame(steps);
            if (rv == ReturnValue.Success)
                {
                _navigationSpeedManager.Pause(ref _speedIndicator);
                RaisePropertyChanged("SpeedIndicator");
                CLog.Log.AddLog("Next Frame.");
                }
            else
                {
                CLog.Log.AddLog("Error. Player controller returned error \"{0}\" on NextFrame", rv);
                CLog.Log.DoWriteLog();
                }
            }

        /// <summary>
        /// The toggle follows the player state, not the slider. Any state other than Pause, fast
        /// modes included, leads to a pause, and Pause leads to play at speed 1. The direct cast
        /// throws InvalidCastException for any other EventArgs type, while null passes through and
        /// is handled below.
        /// </summary>
        public void ExecutePlayPauseButtonDownCommand(EventArgs param)
            {
            MouseButtonEventArgs args = (MouseButtonEventArgs) param;
            if (PlayerController.State != PlayerStateEnum.Pause)
                {
                try
                    {
                    SpeedSlider = 0;
                    _navigationSpeedManager.Pause(ref _speedIndicator);
                    RaisePropertyChanged("SpeedIndicator");
                    CLog.Log.AddLog("Pause");
                    }
                catch (System.Exception)
                    {
                    //ignored
                    }
                finally
                    {
                    CLog.Log.DoWriteLog();
                    }
                }
            else
                {
                    try
                    {
                    SpeedSlider = 1;
                    _navigationSpeedManager.Play(ref _speedIndicator);
                    RaisePropertyChanged("SpeedIndicator");
                    CLog.Log.AddLog("Play");
                    }
                catch (System.Exception)
                    {
                    //ignored
                    }
                finally
                    {
                    CLog.Log.DoWriteLog();
                    }
                }
            // Marking the routed mouse event as handled stops it from travelling further up the
            // element tree.
            if (args != null)
                {
                args.Handled = true;
                }
            CLog.Log.DoWriteLog();
            }

        /// <summary>
        /// Shared between the UI thread and the background fetch chain. The shuttle-bar setter
        /// writes it under lock(this) and FetchAsyncLegacy reads it under the same lock. The
        /// mouse-up handler uses it as the last requested position.
        /// </summary>
        private ulong _lastShuttleBarPosition = 0;
        /// <summary>
        /// Ends a drag with a GoToTC-based seek to the last requested position, after the FetchToTC
        /// calls made while dragging. It then stores where the player actually landed, so a second
        /// mouse-up at the same spot does nothing.
        /// </summary>
        public void ExecuteShuttleBarMouseLeftButtonUpcommand()
            {
            if (PlayerController.CurrentTC != _lastShuttleBarPosition)
                {
                GotoLegacy(_lastShuttleBarPosition);
                _lastShuttleBarPosition =  PlayerController.CurrentTC;
                }
            }

        /// <summary>
        /// The suggested name is the media file name without its extension, followed by "_" and the
        /// current legacy timecode text. For "clip.mxf" that gives "clip_" plus the timecode. A
        /// cancelled or empty path takes no snapshot.
        /// </summary>
        public void ExecuteSnapShotCommand()
            {
            string file = Path.GetFileNameWithoutExtension(PlayerController.MediaDescription.Filename) +"_"+ TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, PlayerController.CurrentTC, VideoTimecodeKind.Legacy);

            string defaultFilePath = _windowManager.SaveFileDialog(file);
            if (!String.IsNullOrEmpty(defaultFilePath))
                {
                PlayerController.SnapShotToFile(defaultFilePath);
                }
            }

        #endregion execute relay_commands

        #region internal

        /// <summary>
        /// Selects the timecode kind used for GoToTimeCode and the mark strings. The mark values
        /// themselves always stay legacy.
        /// </summary>
        private VideoTimecodeKind _timecodeKind = VideoTimecodeKind.Legacy;

        /// <summary>
        /// Raises every string whose formatting depends on the selected kind.
        /// </summary>
        public VideoTimecodeKind TimecodeKind
            {
            get
                {
                return _timecodeKind;
                }
            set
                {
                if (_timecodeKind != value)
                    {
                    _timecodeKind = value;
                    RaisePropertyChanged("PlayerController");
                    RaisePropertyChanged("GoToTimeCode");
                    RaisePropertyChanged("MarkInTcStr");
                    RaisePropertyChanged("MarkOutTcStr");
                    }
                }
            }

        /// <summary>
        /// All four menu flags are re-read together because choosing one kind turns the others off.
        /// </summary>
        private void RefreshTcMenu()
            {
            RaisePropertyChanged("IsTOD");
            RaisePropertyChanged("IsUser");
            RaisePropertyChanged("IsLegacy");
            RaisePropertyChanged("IsPrimary");
            RaisePropertyChanged("PlayerController");
            }

        /// <summary>
        /// The setter ignores the assigned value: writing true or false both select Legacy. It also
        /// sets the static TimecodeConverter.TimeCodeType to TIMECODE_TYPE_NTSC_DF, which affects
        /// every user of the converter.
        /// </summary>
        public bool IsLegacy
            {
            get
                {
                return TimecodeKind == VideoTimecodeKind.Legacy;
                }
            set
                {
                TimecodeKind = VideoTimecodeKind.Legacy;
                TimecodeConverter.TimeCodeType = TimeCode.tctype.TIMECODE_TYPE_NTSC_DF;
                RefreshTcMenu();
                }
            }

        /// <summary>
        /// Maps to the Rails kind, with TIMECODE_TYPE_NTSC_NDF, and likewise ignores the assigned
        /// value.
        /// </summary>
        public bool IsTOD
            {
            get
                {
                return TimecodeKind == VideoTimecodeKind.Rails;
                }
            set
                {
                TimecodeKind = VideoTimecodeKind.Rails;
                TimecodeConverter.TimeCodeType = TimeCode.tctype.TIMECODE_TYPE_NTSC_NDF;
                RefreshTcMenu();
                }
            }

        /// <summary>
        /// Maps to the VITC kind, with TIMECODE_TYPE_NTSC_NDF, and likewise ignores the assigned
        /// value.
        /// </summary>
        public bool IsUser
            {
            get
                {
                return TimecodeKind == VideoTimecodeKind.VITC;
                }
            set
                {
                TimecodeKind = VideoTimecodeKind.VITC;
                TimecodeConverter.TimeCodeType = TimeCode.tctype.TIMECODE_TYPE_NTSC_NDF;
                RefreshTcMenu();
                }
            }

        private bool m_IsPrimary = false;
        /// <summary>
        /// Which kind counts as primary depends on the media: a PrimaryTc of 0 means Rails,
        /// anything else means VITC. So IsPrimary is true alongside IsTOD or IsUser. The getter
        /// recomputes m_IsPrimary on every read, so the true stored by the setter lasts only until
        /// the next read.
        /// </summary>
        public bool IsPrimary
            {
            get
                {
                if (PlayerController.MediaDescription.PrimaryTc == 0)
                    m_IsPrimary = _timecodeKind == VideoTimecodeKind.Rails;
                else
                    m_IsPrimary = _timecodeKind == VideoTimecodeKind.VITC;

                return m_IsPrimary;
                }
            set
                {

                if (PlayerController.MediaDescription.PrimaryTc == 0)
                    TimecodeKind = VideoTimecodeKind.Rails;
                else
                    TimecodeKind = VideoTimecodeKind.VITC;
                TimecodeConverter.TimeCodeType = TimeCode.tctype.TIMECODE_TYPE_NTSC_NDF;
                m_IsPrimary = true;
                RefreshTcMenu();
                }
            }
        
        /// <summary>
        /// Always formatted as legacy, whatever kind is selected. For example, FirstTC 100 and
        /// LastTC 1100 give 1000 units.
        /// </summary>
        public string Duration
            {
            get
                {
                ulong legacy = PlayerController.LastTC- PlayerController.FirstTC;
                return TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, legacy, VideoTimecodeKind.Legacy);
                }
            }

        /// <summary>
        /// The getter asks the player for the current position in the selected kind and formats it
        /// in that kind. The setter parses the HMSF text in that kind into a legacy value, seeks,
        /// and re-notifies so the box shows the position after clamping.
        /// </summary>
        public string GoToTimeCode
            {
            get
                {
                ulong legacyTC = 0;
                PlayerController.GetTimecode(TimecodePos.Current, _timecodeKind, ref legacyTC);
                return TimecodeConverter.ConvertFromTcToString(PlayerController, MetadataViewModel, legacyTC, _timecodeKind);
                }
            set
                {
                ulong legacyTC = TimecodeConverter.ConvertHMSFStringToLegacy(PlayerController, MetadataViewModel, value, _timecodeKind);
                GotoLegacy(legacyTC);
                RaisePropertyChanged("GoToTimeCode");
                }
            }

        /// <summary>
        /// Clamps to LastTC - 1, the last position this class seeks to. For example, with LastTC
        /// 1000 any request of 1000 or more goes to 999. When GoToTC returns the one code tested
        /// here, the seek falls back to FirstTC.
        /// </summary>
        private void GotoLegacy(ulong gotoTcLegacy)
            {
            if (gotoTcLegacy > PlayerController.LastTC - 1)
                {
                PlayerController.GoToTC(PlayerController.LastTC - 1);
                return;
                }
            if ((int)PlayerController.GoToTC(gotoTcLegacy) == 5943299)
                {
                PlayerController.GoToTC(PlayerController.FirstTC);
                }
            }

        /// <summary>
        /// Shuttle bar pos implementation
        /// </summary>
        private bool _isFetching = false;
        /// <summary>
        /// While a fetch chain runs, the getter reports the last requested position instead of the
        /// player's CurrentTC, so the thumb follows the mouse. The setter turns the double into
        /// ulong with Convert.ToUInt64, which rounds to the nearest integer, so 120.6 becomes 121.
        /// </summary>
        public double ShuttleBarPosition
            {
            get
                {
                return  _isFetching ? (double)_lastShuttleBarPosition  : PlayerController.CurrentTC;
                }
            set
                {
                ulong currentShuttleBarPosition = Convert.ToUInt64(value);
                if (currentShuttleBarPosition != _lastShuttleBarPosition)
                    {
                    //If fetching TC is busy: don't start another call (mouse up issue)
                    
                    lock (this)
                        {
                        _lastShuttleBarPosition = currentShuttleBarPosition;
                        }
                    // Only one chain runs at a time. _isFetching is set on the calling thread
                    // before the task starts, so later moves only update _lastShuttleBarPosition,
                    // and the running chain picks that value up.
                    if (!_isFetching)
                        {
                        _isFetching = true;
                        ViewModelsUtil.AsyncRun("ShuttleBarFetch", (Action)delegate
                            {
                            // Cleared only after the whole recursive chain ends, also when it throws.
                            try { FetchAsyncLegacy(currentShuttleBarPosition); }
                            finally { _isFetching = false; }
                            });
                        }
                    RaisePropertyChanged("ShuttleBarPosition");
                    }
                }
            }

        /// <summary>
        /// Runs inside the delegate given to AsyncRun. After each fetch it checks for a newer
        /// requested position and recurses until the position stops changing. For example, a drag
        /// through 100, 150 and 200 while fetching 100 leads to a second fetch of 200, and 150 is
        /// skipped.
        /// </summary>
        private void FetchAsyncLegacy(ulong fetchPos)
            {
            FetchSyncLegacy(fetchPos);
            ulong newPos;
            lock (this)
                {
                newPos = _lastShuttleBarPosition;
                }
            if (newPos != fetchPos)
                {
                FetchAsyncLegacy(newPos);
                }
            }

        /// <summary>
        /// Same clamp to LastTC - 1 and same fallback to FirstTC as GotoLegacy, but through
        /// FetchToTC.
        /// </summary>
        private void FetchSyncLegacy(ulong legacyTC)
            {
            if (legacyTC > PlayerController.LastTC - 1)
                {
                PlayerController.FetchToTC(PlayerController.LastTC - 1);
                return;
                }
            if ((int)PlayerController.FetchToTC(legacyTC) == 5943299)
                {
                PlayerController.FetchToTC(PlayerController.FirstTC);
                }
            }

        /// <summary>
        /// Runs on the CancelShortInOutRange message. It restores both marks from the media
        /// description's ShortIn and ShortOut through the setters, so the strings refresh, and
        /// sends no message back.
        /// </summary>
        private void ExecuteMarkCancelCommand()
            {
            MarkInTc = PlayerController.MediaDescription.ShortIn;
            MarkOutTc = PlayerController.MediaDescription.ShortOut;
            }

        /// <summary>
        /// Rejects a mark-in at or after the mark-out. For example, with MarkOutTc 500 and
        /// CurrentTC 500 the dialog appears and nothing changes. While MarkOutTc is still 0, every
        /// mark-in is rejected. An accepted value is broadcast as MarkInChangedByUser.
        /// </summary>
        private void ExecuteMarkInCommand()
            {
            if (PlayerController.CurrentTC>=MarkOutTc)
                {
                _dialogService.Show("ShortInTc must be lower than ShortOutTc." + Environment.NewLine + "Please correct.", 
                                    "Error",
                                    MessageBoxImage.Exclamation, 
                                    MessageBoxButton.OK);
                return;
                }
            MarkInTc = PlayerController.CurrentTC;
            MessengerInstance.Send(MarkInTc, MVVMLightMessagesEnum.MarkInChangedByUser);
            }

        /// <summary>
        /// Rejects a mark-out at or before the mark-in, using the same dialog text as mark-in. An
        /// accepted value is broadcast as MarkOutChangedByUser.
        /// </summary>
        private void ExecuteMarkOutCommand()
            {
            if (MarkInTc >= PlayerController.CurrentTC)
                {
                _dialogService.Show("ShortInTc must be lower than ShortOutTc." + Environment.NewLine + "Please correct.",
                    "Error", 
                    MessageBoxImage.Exclamation, 
                    MessageBoxButton.OK);
                return;
                }

            MarkOutTc = PlayerController.CurrentTC;

            MessengerInstance.Send(MarkOutTc, MVVMLightMessagesEnum.MarkOutChangedByUser);
            }

        /// <summary>
        /// Releasing the jog pauses playback and shows "+000%". The explicit SpeedSlider
        /// notification covers the case where the value was already 0: the setter then raises
        /// nothing, and this forces the control back to the center.
        /// </summary>
        private void ExecuteSpeedJogPreviewMouseUpcommand()
            {
            try
                {
                SpeedSlider = 0;
                SpeedIndicator = "+000%";
                RaisePropertyChanged("SpeedSlider");
                }
            catch (System.Exception)
                {
                //ignored
                }
            }

        /// <summary>
        /// The cast throws InvalidCastException for any other args type. A non-negative value gets
        /// '+' and a negative one gets a space, because the "000" format already writes the minus
        /// sign: 0.25 gives "+025%" and -0.5 gives " -050%".
        /// </summary>
        private void ExecuteSpeedJogValueChangedcommand(EventArgs param)
            {
            var args = (System.Windows.RoutedPropertyChangedEventArgs<double>)param;
            SpeedIndicator = String.Format("{0}{1:000}%", (args.NewValue >= 0) ? '+' : ' ', args.NewValue * 100);
            }

        #endregion

        #region IAutomatedViewModel implementation

        /// <summary>
        /// Returns the same string the bound Duration property shows.
        /// </summary>
        public string GetDuration()
            {
            return Duration;
            }
        /// <summary>
        /// Returns the same string the bound RemainingDuration property shows.
        /// </summary>
        public string GetRemainingDuration()
            {
            return RemainingDuration;
            }

        /// <summary>
        /// Writes a static field on AutomationServer, so the level is shared by every instance.
        /// </summary>
        public void SetServerUpAndRunningLevel(AutomationServerState level)
            {
            AutomationServer._isServerUpAndRunningLevel = level;
            }

        /// <summary>
        /// Forwards to MainViewModel, which must already be assigned.
        /// </summary>
        public void ExecuteOpenFileCommand(object param)
            {
            MainViewModel.ExecuteOpenFileCommand(param);
            }

        /// <summary>
        /// Forwards to MainViewModel, which must already be assigned.
        /// </summary>
        public void ExecuteCloseFileCommand()
            {
            MainViewModel.ExecuteCloseFileCommand();
            }

        /// <summary>
        /// Reads and writes MainViewModel.Caption directly and raises no change notification of its
        /// own.
        /// </summary>
        public string Caption
            {
            get
                {
                return MainViewModel.Caption;
                }
            set
                {
                MainViewModel.Caption = value;
                }
            }

        #endregion
        }
    }
