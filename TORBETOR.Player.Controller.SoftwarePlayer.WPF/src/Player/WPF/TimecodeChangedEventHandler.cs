using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void TimecodeChangedEventHandler(object sender, TimecodeChangedEventsArgs e);

    public class TimecodeChangedEventsArgs : EventArgs
    {
        public ulong TC { get; set; }
        public float[] MaxDbLevels { get; set; }
    }
}
