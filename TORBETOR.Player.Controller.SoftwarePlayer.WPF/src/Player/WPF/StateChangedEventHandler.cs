using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void StateChangedEventHandler(object sender, StateChangedEventsArgs e);

    public class StateChangedEventsArgs : EventArgs
    {
        public PlayerStateEnum State { get; set; }
    }
}
