/*
 * A serializable, mutable pair of a numeric channel id and its name.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    [Serializable]
    public sealed class ChannelIdName
    {
        public uint Id { get; set; }
        public string Name { get; set; }
    }
}
