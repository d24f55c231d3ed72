/*
 * Event data naming one playlist by its string PlaylistId and the numeric ServerId of the device
 * holding it.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class PlaylistIdEventArgs : EventArgs
    {
        public PlaylistIdEventArgs(uint serverId, string playlistId)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
        }

        public uint ServerId { get; private set; }
        public string PlaylistId { get; private set; }
    }
}
