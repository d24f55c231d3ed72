using System;
using System.IO;
using TORBETOR.SoftwarePlayer.Api;

namespace TORBETOR.Player.WPF
{
    /// <summary>
    /// The player's callbacks (ISoftwarePlayerCommandsCallback) handed on as events.
    /// </summary>
    public interface ISoftwarePlayerCommandsCallbackHelper : ISoftwarePlayerCommandsCallback, IDisposable
    {
        event InitializedEventHandler Initialized;
        event TimecodeChangedEventHandler TimecodeChanged;
        event MediaLimitsChangedEventHandler MediaLimitsChanged;
        event StateChangedEventHandler StateChanged;
        event MediaChangedEventHandler MediaChanged;
        event SizeChangedEventHandler SizeChanged;
        event EventHandler MediaClosed;
        event SnapShotDoneEventHandler SnapShotDone;
        event ErrorEventHandler Error;
    }
}
