/*
 * Event data for a playlist header: the device's ServerId, the PlaylistId, the playlist's name and
 * an optional reference timecode.
 */
using System;
using Lib.Common.Time;

namespace QUAVOVEX.MsgInterface
{
    public class PlaylistHeaderEventArgs : EventArgs
    {
        public PlaylistHeaderEventArgs(uint serverId, string playlistId, string name, TcTime? refTimeCode)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            Name = name;
            RefTimeCode = refTimeCode;
        }

        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// 播表ID
        /// </summary>
        public string PlaylistId { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// RefTimeCode is a nullable TcTime, so handlers must check HasValue before reading it.
        /// </summary>
        public TcTime? RefTimeCode { get; private set; }
    }
}
