/*
 * Serializable, mutable channel record with a string id, a name and an IsTwinRec flag, all set by
 * the constructor and settable afterwards.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    [Serializable]
    public sealed class ChannelInfo
    {
        public ChannelInfo(string id, string name, bool isTwinRec)
        {
            Id = id;
            Name = name;
            IsTwinRec = isTwinRec;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsTwinRec { get; set; }
    }
}
