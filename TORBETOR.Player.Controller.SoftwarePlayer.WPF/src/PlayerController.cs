using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using TORBETOR.Player.WPF;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;
using TORBETOR.SoftwarePlayer.Control.WPF;
using System.ComponentModel;
using System.Collections.ObjectModel;
using WeakEvents = TORBETOR.Player.WPF.WeakEvents;

namespace TORBETOR.Player.Controller.SoftwarePlayer.WPF
{
    /// <summary>
    /// Adapts the software player's command, data and callback interfaces to a bindable controller.
    /// Player callbacks arrive through weak event managers and are turned into PropertyChanged and
    /// Error notifications. Audio meter updates run on the visual's dispatcher.
    /// </summary>
    public class PlayerController : IPlayerController, INotifyPropertyChanged, IDisposable, IWeakEventListener
    {
        private SoftwarePlayerControl softwarePlayerControl;
        private ISoftwarePlayerCommands commandsProvider;
        private ISoftwarePlayerData dataController;
        private ISoftwarePlayerCommandsCallbackHelper commandsCallbackHelper;

        /// <summary>
        /// Last TC received
        /// </summary>
        private ulong currentTc;

        private PlayerStateEnum playerState;
        /// <summary>
        /// Mutated only inside actions queued on the visual's dispatcher, and never replaced, so
        /// bindings can keep the same instance.
        /// </summary>
        private readonly ObservableCollection<int> audioMeters = new ObservableCollection<int>();
        private MediaDescription _mediaDescription;
        private ErrorEventHandler _error;
        public event ErrorEventHandler Error
        {
            add
            {
                ErrorEventHandler eventHandler;
                ErrorEventHandler comparand;
                ErrorEventHandler value2 = this._error;
                do
                {
                    eventHandler = value2;
                    comparand = eventHandler + value;
                    // Lock-free subscribe. Delegates are immutable, so "+" builds a new list, and
                    // the swap happens only if no other thread replaced _error since it was read.
                    // Otherwise the loop retries with the newer value, so no concurrent
                    // subscription is lost.
                    value2 = System.Threading.Interlocked.CompareExchange(ref this._error, comparand, eventHandler);
                }
                while ((object)value2 != (object)eventHandler);
            }
            remove
            {
                ErrorEventHandler eventHandler;
                ErrorEventHandler comparand;
                ErrorEventHandler value2 = this._error;
                do
                {
                    eventHandler = value2;
                    comparand = eventHandler - value;
                    // Same retry loop as add, so a concurrent add or remove is never overwritten.
                    value2 = System.Threading.Interlocked.CompareExchange(ref this._error, comparand, eventHandler);
                }
                while ((object)value2 != (object)eventHandler);
            }
        }
        /// <summary>
        /// Set only by MediaLimitsChanged callbacks and cleared by Close.
        /// </summary>
        private bool _isGrowing;

        public PlayerController(ISoftwarePlayerCommands commandsProvider, ISoftwarePlayerData dataController, MediaDescription mediaDesc, ISoftwarePlayerCommandsCallbackHelper commandsCallbackHelper)
        {
            this._mediaDescription = mediaDesc;
            this.commandsProvider = commandsProvider;
            this.dataController = dataController;
            this.commandsCallbackHelper = commandsCallbackHelper;
            // Subscribes through weak event managers, so the callback helper does not keep this
            // controller alive. Every event is routed to ReceiveWeakEvent, keyed by manager type.
            WeakEvents.WeakEventManagerBase<WeakEvents.MediaChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
            WeakEvents.WeakEventManagerBase<WeakEvents.TimecodeChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
            WeakEvents.WeakEventManagerBase<WeakEvents.MediaLimitsChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
            WeakEvents.WeakEventManagerBase<WeakEvents.MediaClosedEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
            WeakEvents.WeakEventManagerBase<WeakEvents.StateChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
            WeakEvents.WeakEventManagerBase<WeakEvents.ErrorEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
            WeakEvents.WeakEventManagerBase<WeakEvents.SnapShotDoneEventManager, ISoftwarePlayerCommandsCallbackHelper>.AddListener(this.commandsCallbackHelper, this);
        }

        /// <summary>
        /// True if the player is linked to a growing file. False otherwise.
        /// </summary>
        public bool IsGrowing
        {
            get { return _isGrowing; }
        }

        /// <summary>
        /// Indicates the current state of the player.
        /// </summary>
        public PlayerStateEnum State
        {
            get { return playerState; }
        }


        public ulong CurrentTC
        {
            // Read from the provider on every access, so a binding refresh after
            // RaisePropertyChanged("CurrentTC") gets the live value.
            get { return this.commandsProvider.GetCurrentTC(); }
        }

        public ulong FirstTC
        {
            get { return this.commandsProvider.GetFirstTC(); }
        }

        public ulong LastTC
        {
            get { return this.commandsProvider.GetLastTC(); }
        }

        public ulong Duration
        {
            get { return this.commandsProvider.GetDuration(); }
        }

        public string Version
        {
            get { return this.commandsProvider.GetVersion(); }
        }

        public bool IsOpen
        {
            get { return commandsProvider.IsOpen(); }
        }

        /// <summary>
        /// Gain in dB.
        /// 0 <= Gain <= 72
        /// </summary>
        public int Gain
        {
            get { return this.commandsProvider.GetGain(); }

            set
            {
                // The provider is the source of truth. SetGain and the notification happen only
                // when the value actually differs, which avoids redundant change events from
                // two-way bindings.
                if (this.commandsProvider.GetGain() != value)
                {
                    commandsProvider.SetGain(value);
                    RaisePropertyChanged("Gain");
                }
            }
        }

        public Visual Visual
        {
            get
            {
                if (softwarePlayerControl == null)
                {
                    // Created on first access and then reused. It shares the same provider, data
                    // and callback helper instances as this controller.
                    softwarePlayerControl = new SoftwarePlayerControl(commandsProvider, dataController, commandsCallbackHelper);
                }

                return softwarePlayerControl;
            }
        }

        /// <summary>
        /// Get list of channel levels.
        /// </summary>
        public ObservableCollection<int> AudioMeters
        {
            get
            {
                return audioMeters;
            }
        }

        /// <summary>
        /// Media Information (video resolution, bitrate, audio config.).
        /// </summary>
        public MediaDescription MediaDescription
        {
            get
            {
                return this._mediaDescription;
            }
            set
            {
                _mediaDescription = value;
            }

        }

        /// <summary>
        /// Get current audio configuration
        /// </summary>
        public AudioConfig AudioConfig
        {
            get
            {
                return commandsProvider.GetAudioConfig();
            }
            set
            {
                commandsProvider.SetAudioConfig(value);
            }
        }

        /// <summary>
        /// Get video configuration : forced video rate
        /// </summary>
        public VideoConfig VideoConfig
        {
            get
            {
                return commandsProvider.GetVideoConfig();
            }
            set
            {
                commandsProvider.SetVideoConfig(value);
            }
        }

        /// <summary>
        /// Configures a feature of the Software Player (audio, video, file settings).
        /// </summary>
        /// <param name="param">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        public void SetConfig(string param, string value)
        {
            commandsProvider.SetConfig(param, value);
        }

        /// <summary>
        /// Gets a configuration value of the Software Player.
        /// </summary>
        /// <param name="param">Parameter name.</param>
        /// <returns>Parameter value.</returns>
        public string GetConfig(string param)
        {
            return commandsProvider.GetConfig(param);
        }

        /// <summary>
        /// Get a timecode.
        /// </summary>
        /// <param name="tcPos">Timecode position.</param>
        /// <param name="tcKind">Timecode format.</param>
        /// <param name="tcRet">Timecode to retrieve.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue GetTimecode(TimecodePos tcPos, VideoTimecodeKind tcKind, ref ulong tcRet)
        {
            var ret = ReturnValue.None;

            tcRet = commandsProvider.GetTimecode(tcPos, tcKind);
            return ret;
        }

        /// <summary>
        /// Set the player to play mode.
        /// </summary>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue Play()
        {
            return commandsProvider.Play();
        }

        /// <summary>
        /// Set the player to reverse play mode.
        /// </summary>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue ReversePlay()
        {
            return commandsProvider.ReversePlay();
        }

        /// <summary>
        /// Go to a timecode position.
        /// </summary>
        /// <param name="tc">Timecode to reach.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue GoToTC(ulong tc)
        {
            return commandsProvider.GoToTC(tc);
        }

        /// <summary>
        /// Set the position to fetch to the wanted timecode
        /// </summary>
        /// <param name="tc">Timecode to fetch to</param>
        /// <returns>Return OK on success, or ERROR_OUT_OF_BOUNDS</returns>
        public ReturnValue FetchToTC(ulong tc)
        {
            return commandsProvider.FetchToTC(tc);
        }

        /// <summary>
        /// Return SSM activation state if exists
        /// </summary>
        /// <returns>true if SSM is activated, false elsewhere</returns>
        public bool GetSSM()
        {
            return commandsProvider.GetSSM();
        }

        /// <summary>
        /// Start or Stop the SSM if the parameter exists on the Software Player
        /// </summary>
        /// <param name="val">On/Off</param>
        public void SetSSM(bool val)
        {
            commandsProvider.SetSSM(val);
        }

        /// <summary>
        /// Load an media file.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <param name="live">True for live, false for loop mode.</param>
        /// <param name="fields">Entry multi-clip nb for audio, and segment nb for video.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue Open(string path, bool live, ulong fields)
        {
            // Timecode properties are refreshed whatever Open returns, so bindings always requery
            // the provider after an open attempt.
            ReturnValue rt = commandsProvider.Open(path, live, fields);
            RefreshTc();
            return rt;
        }

        public void FillMediaDescription(string path)
        {
            commandsProvider.FillMediaDescription(path);
        }

        /// <summary>
        /// Puts the player in pause mode.
        /// </summary>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue Pause()
        {
            return commandsProvider.Pause();
        }

        /// <summary>
        /// Go at the beginning of the media.
        /// </summary>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue GotoStart()
        {
            return commandsProvider.GotoStart();
        }

        /// <summary>
        /// Go at the end of the media.
        /// </summary>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue GotoEnd()
        {
            return commandsProvider.GotoEnd();
        }

        /// <summary>
        /// Jump ahead a certain number of field(s)/frame(s).
        /// </summary>
        /// <param name="number">Number of field/frame to go.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue NextFrame(int number)
        {
            return commandsProvider.NextFrame(number);
        }

        /// <summary>
        /// Jump back a certain number of field(s)/frame(s).
        /// </summary>
        /// <param name="number">Number of field/frame to go.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue PreviousFrame(int number)
        {
            return commandsProvider.PreviousFrame(number);
        }

        /// <summary>
        /// Start fast forward.
        /// </summary>
        /// <param name="speed">Final speed.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue FastForward(float speed)
        {
            return commandsProvider.FastForward(speed);
        }

        /// <summary>
        /// Start fast rewind.
        /// </summary>
        /// <param name="speed">Final speed.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue FastRewind(float speed)
        {
            return commandsProvider.FastRewind(speed);
        }

        /// <summary>
        /// Close the player, and set a black stream.
        /// </summary>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue Close()
        {
            // Growing state and the stored timecode are cleared after the provider is closed.
            // Timecode bindings are then refreshed so the interface reads the closed player's
            // values.
            this.commandsProvider.Close();
            _isGrowing = false;
            currentTc = 0;
            RefreshTc();
            return ReturnValue.None;
        }

        /// <summary>
        /// Take a snapshot from Software Player.
        /// </summary>
        /// <param name="filename">File path to save the snapshot.</param>
        /// <returns>VS_RETURN_OK if everything went right, another ReturnValue elsewhere.</returns>
        public ReturnValue SnapShotToFile(string filename)
        {
            return commandsProvider.SnapShotToFile(filename);
        }

        /// <summary>
        /// Returns true only when the manager type is known and the arguments have the expected
        /// type. Anything else returns false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(WeakEvents.StateChangedEventManager))
            {
                StateChangedEventsArgs state = e as StateChangedEventsArgs;
                if (state != null)
                {
                    EventsCallbackHelperStateChanged(sender, state);
                    return true;
                }
            }
            else if (managerType == typeof(WeakEvents.MediaChangedEventManager))
            {
                MediaChangedEventsArgs media = e as MediaChangedEventsArgs;
                if (media != null)
                {
                    EventsCallbackHelperMediaChanged(sender, media);
                    return true;
                }
            }
            else if (managerType == typeof(WeakEvents.MediaClosedEventManager))
            {
                // Any non-null argument passes this cast; only a null argument is rejected.
                var media = e as EventArgs;
                if (media != null)
                {
                    EventsCallbackHelperMediaClosed(sender, media);
                    return true;
                }
            }
            else if (managerType == typeof(WeakEvents.TimecodeChangedEventManager))
            {
                TimecodeChangedEventsArgs tc = e as TimecodeChangedEventsArgs;
                if (tc != null)
                {
                    EventsCallbackHelperTimecodeChanged(sender, tc);
                    return true;
                }
            }
            else if (managerType == typeof(WeakEvents.MediaLimitsChangedEventManager))
            {
                MediaLimitsChangedEventsArgs limits = e as MediaLimitsChangedEventsArgs;
                if (limits != null)
                {
                    EventsCallbackHelperMediaLimitsChanged(sender, limits);
                    return true;
                }
            }
            else if (managerType == typeof(WeakEvents.ErrorEventManager))
            {
                ErrorEventArgs err = e as ErrorEventArgs;
                if (err != null)
                {
                    EventsCallbackHelperError(sender, err);
                    return true;
                }
            }
            else if (managerType == typeof(WeakEvents.SnapShotDoneEventManager))
            {
                SnapShotEventsArgs snap = e as SnapShotEventsArgs;
                if (snap != null)
                {
                    EventsCallbackHelperSnapShotDone(sender, snap);
                    return true;
                }
            }

            return false;
        }

        private void EventsCallbackHelperStateChanged(object sender, StateChangedEventsArgs e)
        {
            // Stored on the thread that delivered the callback, before any dispatching. The queued
            // lambda reads the field when it runs rather than a captured value. If a newer state
            // arrives first, the meters are reset only if that latest state is Stop.
            playerState = e.State;

            if (softwarePlayerControl != null)
            {
                // Meter reset needs the visual's dispatcher, so it is skipped entirely until
                // Visual has been read once.
                softwarePlayerControl.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (this.playerState == PlayerStateEnum.Stop)
                    {
                        for (int i = 0; i < this.audioMeters.Count; ++i)
                        {
                            // -120 is the floor written to every existing meter on Stop. The
                            // channel count is kept, so bound meters show silence instead of
                            // disappearing.
                            this.audioMeters[i] = -120;
                        }
                    }
                }));
            }
            // Raised on the callback thread, not marshalled to the dispatcher.
            RaisePropertyChanged("State");
        }

        private void EventsCallbackHelperTimecodeChanged(object sender, TimecodeChangedEventsArgs e)
        {
            // currentTc is kept here, but the CurrentTC getter always queries the provider.
            currentTc = e.TC;
            RaisePropertyChanged("CurrentTC");
            // Meter levels travel with the timecode event, so meters refresh at the timecode
            // callback rate.
            AudioMetersChanged(e.MaxDbLevels);
        }
        private void EventsCallbackHelperMediaLimitsChanged(object sender, MediaLimitsChangedEventsArgs e)
        {
            this._isGrowing = e.isGrowing;
            RaisePropertyChanged("IsGrowing");
        }
        private void EventsCallbackHelperMediaChanged(object sender, MediaChangedEventsArgs e)
        {
            // A media change only re-notifies. Bound views reread description, gain and audio
            // configuration through their getters.
            RaisePropertyChanged("MediaDescription");
            RaisePropertyChanged("Gain");
            RaisePropertyChanged("AudioConfig");
        }
        private void EventsCallbackHelperMediaClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fill the audioMeter table by using VU/PPM representation
        /// </summary>
        /// <param name="levels">max level of all audio packets received between two graphic refresh</param>
        private void AudioMetersChanged(float[] levels)
        {
            // We can launch the following code only if the Control Part is set
            if (softwarePlayerControl != null)
            {
                softwarePlayerControl.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A change in channel count rebuilds the collection (Clear then Add). The same
                    // count updates items in place, so bound meter views are kept and only item
                    // replacements are reported.
                    if (audioMeters.Count != levels.Length)
                    {
                        audioMeters.Clear();
                        foreach (float level in levels)
                        {
                            float variableFloat = (float)level;
                            // The cast truncates toward zero, so -12.7 dB becomes -12 and -0.4
                            // becomes 0.
                            audioMeters.Add((int)variableFloat);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < levels.Length; ++i)
                        {
                            audioMeters[i] = (int)levels[i];
                        }
                    }
                }));
            }

        }
private void EventsCallbackHelperError(object sender, ErrorEventArgs e)
{
    if (_error != null)
    {
        // Forwarded with this controller as sender instead of the callback helper.
        _error(this, e);
    }
}

        private void EventsCallbackHelperSnapShotDone(object sender, SnapShotEventsArgs e)
        {
        }

        /// <summary>
        /// Notify frontend all elements relative to timecodes changed
        /// </summary>
        void RefreshTc()
        {
            RaisePropertyChanged("Duration");
            RaisePropertyChanged("FirstTC");
            RaisePropertyChanged("LastTC");
            RaisePropertyChanged("CurrentTC");
        }

        private PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler eventHandler;
                PropertyChangedEventHandler comparand;
                PropertyChangedEventHandler value2 = this._propertyChanged;
                do
                {
                    eventHandler = value2;
                    // Same lock-free compare-and-swap pattern as the Error event, so concurrent
                    // subscribers are not dropped.
                    comparand = eventHandler + value;
                    value2 = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, comparand, eventHandler);
                }
                while ((object)value2 != (object)eventHandler);
            }
            remove
            {
                PropertyChangedEventHandler eventHandler;
                PropertyChangedEventHandler comparand;
                PropertyChangedEventHandler value2 = this._propertyChanged;
                do
                {
                    eventHandler = value2;
                    comparand = eventHandler - value;
                    value2 = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, comparand, eventHandler);
                }
                while ((object)value2 != (object)eventHandler);
            }
        }
        /// <summary>
        /// Runs handlers synchronously on the calling thread. Callback paths call it from whatever
        /// thread delivered the player event.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            // Copied to a local so that an unsubscribe on another thread between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Listeners are removed before the helper is disposed, so no weak event is delivered to a
        /// half-torn-down controller. Each field is nulled after disposal, so a second Dispose call
        /// does nothing. Members that use the provider must not be called after this.
        /// </summary>
        public void Dispose()
        {
            if (this.commandsCallbackHelper != null)
            {
                WeakEvents.WeakEventManagerBase<WeakEvents.MediaChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.RemoveListener(this.commandsCallbackHelper, this);
                WeakEvents.WeakEventManagerBase<WeakEvents.TimecodeChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.RemoveListener(this.commandsCallbackHelper, this);
                WeakEvents.WeakEventManagerBase<WeakEvents.MediaLimitsChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.RemoveListener(this.commandsCallbackHelper, this);
                WeakEvents.WeakEventManagerBase<WeakEvents.ErrorEventManager, ISoftwarePlayerCommandsCallbackHelper>.RemoveListener(this.commandsCallbackHelper, this);
                WeakEvents.WeakEventManagerBase<WeakEvents.MediaClosedEventManager, ISoftwarePlayerCommandsCallbackHelper>.RemoveListener(this.commandsCallbackHelper, this);
                WeakEvents.WeakEventManagerBase<WeakEvents.StateChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>.RemoveListener(this.commandsCallbackHelper, this);
                this.commandsCallbackHelper.Dispose();
                this.commandsCallbackHelper = null;
            }
            if (this.commandsProvider != null)
            {
                this.commandsProvider.Dispose();
                this.commandsProvider = null;
            }
            if (this.dataController != null)
            {
                this.dataController.Dispose();
                this.dataController = null;
            }
        }
    }
}
