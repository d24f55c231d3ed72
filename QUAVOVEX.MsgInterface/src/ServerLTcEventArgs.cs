/*
 * Event data pairing a device's ServerId with a TimeCode value in its LTc property.
 */
using System;
using Lib.Common.Time;

namespace QUAVOVEX.MsgInterface
{
    public class ServerLTcEventArgs : EventArgs
    {
        public ServerLTcEventArgs(uint serverId, TimeCode lTc)
        {
            ServerId = serverId;
            LTc = lTc;
        }

        public uint ServerId { get; private set; }
        public TimeCode LTc { get; private set; }
    }
}
