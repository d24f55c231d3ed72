/*
 * Event data delivering the ElementTag entries of one playlist on one device as a read-only
 * collection stored as passed; it carries the same three values as PlaylistTag.
 */
using System;
using System.Collections.ObjectModel;

namespace QUAVOVEX.MsgInterface
{
    public class PlaylistTagEventArgs : EventArgs
    {
        public PlaylistTagEventArgs(uint serverId, string playlistId, ReadOnlyCollection<ElementTag> elementTags)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            ElementTags = elementTags;
        }

        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// 播表ID。
        /// </summary>
        public string PlaylistId { get; private set; }

        public ReadOnlyCollection<ElementTag> ElementTags { get; private set; }
    }
}
