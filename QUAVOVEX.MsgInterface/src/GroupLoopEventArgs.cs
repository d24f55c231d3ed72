/*
 * Event data describing a group loop in one playlist on one device: the run of items from
 * FirstIndex to LastIndex and how many times each group loops.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public sealed class GroupLoopEventArgs : EventArgs
    {
        /// <summary>
        /// The indices are ushort, so each lies between 0 and 65535, while the loop count is a
        /// signed int.
        /// </summary>
        public GroupLoopEventArgs(uint serverId, string playlistId, ushort firstIndex, ushort lastIndex,
            int groupLooopCount)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            FirstIndex = firstIndex;
            LastIndex = lastIndex;
            GroupLooopCount = groupLooopCount;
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
        public ushort FirstIndex { get; private set; }

        /// <summary>
        /// 结尾
        /// </summary>
        public ushort LastIndex { get; private set; }

        /// <summary>
        /// 每组循环次数
        /// </summary>
        public int GroupLooopCount { get; private set; }
    }
}
