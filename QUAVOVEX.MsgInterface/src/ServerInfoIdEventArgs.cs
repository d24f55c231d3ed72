/*
 * Event data carrying one numeric ServerInfoId, set once by the constructor.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class ServerInfoIdEventArgs : EventArgs
    {
        public ServerInfoIdEventArgs(uint serverInfoId)
        {
            ServerInfoId = serverInfoId;
        }

        public uint ServerInfoId { get; private set; }
    }
}
