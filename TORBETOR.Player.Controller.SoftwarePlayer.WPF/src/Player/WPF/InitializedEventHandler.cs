using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void InitializedEventHandler(object sender, InitializedEventsArgs e);

    public class InitializedEventsArgs : EventArgs
    {
        public AudioConfig AudioConfig { get; set; }
        public VideoConfig VideoConfig { get; set; }
    }
}
