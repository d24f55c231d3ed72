/*
 * Pairs a server id with a read-only collection of RealTimeChannelItem entries; both are set once
 * in the constructor.
 */
using System.Collections.ObjectModel;
using Lib.Common.Enum;
using Lib.Common.Time;

namespace QUAVOVEX.MsgInterface
{
    public sealed class RealTimeChannel
    {
        public uint ServerId { get; private set; }
        public ReadOnlyCollection<RealTimeChannelItem> Items { get; private set; }

        public RealTimeChannel(uint serverId, ReadOnlyCollection<RealTimeChannelItem> items)
        {
            ServerId = serverId;
            Items = items;
        }
    }
}
