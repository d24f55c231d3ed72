/*
 * Pairs a server id with a read-only collection of ConfigInfo entries, both set once in the
 * constructor.
 */
using System.Collections.ObjectModel;
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface
{
    public class ServerConfig
    {
        public ServerConfig(uint serverId, ReadOnlyCollection<ConfigInfo> configInfos)
        {
            ServerId = serverId;
            ConfigInfos = configInfos;
        }

        public uint ServerId { get; private set; }
        public ReadOnlyCollection<ConfigInfo> ConfigInfos { get; private set; }
    }
}
