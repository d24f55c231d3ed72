/*
 * Event data carrying only the numeric ServerId of one device.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class ServerIdEventArgs : EventArgs
    {
        public ServerIdEventArgs(uint serverId)
        {
            ServerId = serverId;
        }

        public uint ServerId { get; private set; }
    }
}
