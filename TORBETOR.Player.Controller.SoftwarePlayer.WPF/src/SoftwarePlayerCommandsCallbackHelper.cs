/*
 * Turns each callback from the software player into a .NET event, raised with this object as
 * sender and with the callback's arguments packed unchanged into a matching event-args object.
 * Each On method reads its event into a local before the null test, so a handler removed on
 * another thread between the test and the call does not leave a null delegate to invoke. When no
 * handler is attached, the call does nothing. Dispose detaches every handler at once.
 */
using System;
using System.IO;
using TORBETOR.Player.WPF;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.Controller.SoftwarePlayer.WPF
{
    /// <summary>
    /// Helper class whose unique goal is to link every ISoftwarePlayerCommandsCallback callback.
    /// This class has no logic.
    /// Logic should be added inside SoftwarePlayerController.
    /// </summary>
    public class SoftwarePlayerCommandsCallbackHelper : ISoftwarePlayerCommandsCallbackHelper
    {
        #region events
        /// <summary>
        /// Each event is raised by exactly one On method below and cleared by Dispose.
        /// </summary>
        public event InitializedEventHandler Initialized;
        public event TimecodeChangedEventHandler TimecodeChanged;
        public event MediaLimitsChangedEventHandler MediaLimitsChanged;
        public event StateChangedEventHandler StateChanged;
        public event MediaChangedEventHandler MediaChanged;
        public event SizeChangedEventHandler SizeChanged;
        /// <summary>
        /// MediaClosed carries no data, so it uses the plain EventHandler delegate with an empty
        /// EventArgs.
        /// </summary>
        public event EventHandler MediaClosed;
        public event SnapShotDoneEventHandler SnapShotDone;
        public event ErrorEventHandler Error;
        #endregion

        #region ISoftwarePlayerCommandsCallbackHelper implementation
        public void OnInitialized(AudioConfig audioConfig, VideoConfig videoConfig)
        {
            InitializedEventHandler handler = Initialized;
            if (handler != null)
                handler(this, new InitializedEventsArgs { AudioConfig = audioConfig, VideoConfig = videoConfig });
        }

        public void OnStateChanged(PlayerStateEnum state)
        {
            StateChangedEventHandler handler = StateChanged;
            if (handler != null)
                handler(this, new StateChangedEventsArgs { State = state });
        }

        /// <summary>
        /// The maxDbLevels array reference is handed to subscribers as is, so they see the same
        /// array the caller passed.
        /// </summary>
        public void OnTimecodeChanged(ulong tc, float[] maxDbLevels)
        {
            TimecodeChangedEventHandler handler = TimecodeChanged;
            if (handler != null)
                handler(this, new TimecodeChangedEventsArgs { TC = tc, MaxDbLevels = maxDbLevels });
        }

        /// <summary>
        /// The three media limits arrive together and are raised together in one args object, so
        /// subscribers never see them partly updated.
        /// </summary>
        public void OnMediaLimitsChanged(ulong _tcIn, ulong _tcOutExcl, bool _isGrowing)
        {
            MediaLimitsChangedEventHandler handler = MediaLimitsChanged;
            if (handler != null)
                handler(this, new MediaLimitsChangedEventsArgs { tcIn = _tcIn, tcOutExcl = _tcOutExcl, isGrowing = _isGrowing });
        }

        public void OnMediaChanged(MediaDescription mediaDescription)
        {
            MediaChangedEventHandler handler = MediaChanged;
            if (handler != null)
                handler(this, new MediaChangedEventsArgs { MediaDescription = mediaDescription });
        }

        public void OnSizeChanged(Int32 width, Int32 height, VideoAspectRatioEnum ratio)
        {
            SizeChangedEventHandler handler = SizeChanged;
            if (handler != null)
                handler(this, new SizeChangedEventsArgs { Width = width, Height = height, AspectRatio = ratio });
        }

        public void OnMediaClosed()
        {
            EventHandler handler = MediaClosed;
            if (handler != null)
                handler(this, new EventArgs());
        }

        public void OnSnapShotDone(ulong retval)
        {
            SnapShotDoneEventHandler handler = SnapShotDone;
            if (handler != null)
                handler(this, new SnapShotEventsArgs { Retval = retval });
        }

        public void OnError(Exception exception)
        {
            // ErrorEventArgs and ErrorEventHandler come from System.IO, and subscribers read the
            // exception back through GetException().
            ErrorEventHandler handler = Error;
            if (handler != null)
                handler(this, new ErrorEventArgs(exception));
        }
        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Remove all attached handlers to events
        /// </summary>
        public void Dispose()
        {
            // Assigning null to a field-like event is allowed inside its own class and drops every
            // subscriber, but an On call that already copied its handler to a local can still
            // raise it once.
            Initialized = null;
            TimecodeChanged = null;
            MediaLimitsChanged = null;
            StateChanged = null;
            MediaChanged = null;
            SizeChanged = null;
            MediaClosed = null;
            SnapShotDone = null;
            Error = null;
        }
        #endregion
    }
}
