/*
 * Event data carrying one PlaylistItemInfo together with the PlaylistId it belongs to and the
 * ServerId of its device; all three are fixed at construction.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public sealed class PlaylistItemEventArgs : EventArgs
    {
        public PlaylistItemEventArgs(uint serverId, string playlistId, PlaylistItemInfo playlistItemInfo)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            PlaylistItemInfo = playlistItemInfo;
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
        /// The item object is stored by reference.
        /// </summary>
        public PlaylistItemInfo PlaylistItemInfo { get; private set; }
    }
}
