using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventsArgs e);

    public class SizeChangedEventsArgs : EventArgs
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public VideoAspectRatioEnum AspectRatio { get; set; }
    }
}
