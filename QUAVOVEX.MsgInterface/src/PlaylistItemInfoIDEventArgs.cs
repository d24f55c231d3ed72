/*
 * Event data naming a range of items in one playlist by its first and last index, unlike
 * PlaylistItemIdEventArgs, which uses a start index and a count.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public sealed class PlaylistItemInfoIDEventArgs : EventArgs
    {
        public PlaylistItemInfoIDEventArgs(uint serverId, string playlistId, int firstIndex, int lastIndex)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            FirstIndex = firstIndex;
            // Indices are signed ints, wider than the ushort indices of GroupLoopEventArgs.
            LastIndex = lastIndex;
        }

        /// <summary>
        /// 设备ID。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// 播表ID。
        /// </summary>
        public string PlaylistId { get; private set; }

        /// <summary>
        /// 起始
        /// </summary>
        public int FirstIndex { get; private set; }

        /// <summary>
        /// 结尾
        /// </summary>
        public int LastIndex { get; private set; }
    }
}
