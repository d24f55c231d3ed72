using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void MediaChangedEventHandler(object sender, MediaChangedEventsArgs e);

    public class MediaChangedEventsArgs : EventArgs
    {
        public MediaDescription MediaDescription { get; set; }
    }
}
