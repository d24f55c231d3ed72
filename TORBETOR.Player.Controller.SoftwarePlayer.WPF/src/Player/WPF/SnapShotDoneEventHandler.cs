using System;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    public delegate void SnapShotDoneEventHandler(object sender, SnapShotEventsArgs e);

    public class SnapShotEventsArgs : EventArgs
    {
        public ulong Retval { get; set; }
    }
}
