/*
 * Event data delivering the PlaylistInfo records fetched from one device with the given ServerId,
 * as a read-only collection stored as passed.
 */
using System;
using System.Collections.ObjectModel;

namespace QUAVOVEX.MsgInterface
{
    public class PlaylistGetedEventArgs : EventArgs
    {
        public PlaylistGetedEventArgs(uint serverId, ReadOnlyCollection<PlaylistInfo> playlistInfos)
        {
            ServerId = serverId;
            PlaylistInfos = playlistInfos;
        }


        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }


        public ReadOnlyCollection<PlaylistInfo> PlaylistInfos { get; private set; }
    }
}
