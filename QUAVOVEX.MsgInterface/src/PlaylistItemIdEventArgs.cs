/*
 * Event data naming a run of playlist items: Count items starting at Index in the playlist
 * PlaylistId on device ServerId.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public sealed class PlaylistItemIdEventArgs : EventArgs
    {
        public PlaylistItemIdEventArgs(uint serverId, string playlistId, int index, int count)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            // Example: Index 3 with Count 2 names the items at positions 3 and 4.
            Index = index;
            Count = count;
        }
        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// 播表ID。
        /// </summary>
        public string PlaylistId { get; private set; }


        /// <summary>
        /// 初始位置。
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// 数量。
        /// </summary>
        public int Count { get; private set; }
    }
}
