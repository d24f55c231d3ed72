using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void MediaLimitsChangedEventHandler(object sender, MediaLimitsChangedEventsArgs e);

    public class MediaLimitsChangedEventsArgs : EventArgs
    {
        public ulong tcIn { get; set; }
        public ulong tcOutExcl { get; set; }
        public bool isGrowing { get; set; }
    }
}
