/*
 * Immutable bundle of the ElementTag entries of one playlist on one device; it holds the same
 * three values as PlaylistTagEventArgs but is not event data.
 */
using System.Collections.ObjectModel;

namespace QUAVOVEX.MsgInterface
{
    public class PlaylistTag
    {
        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// 播表ID。
        /// </summary>
        public string PlaylistId { get; private set; }

        public ReadOnlyCollection<ElementTag> ElementTags { get; private set; }

        public PlaylistTag(uint serverId, string playlistId, ReadOnlyCollection<ElementTag> elementTags)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            ElementTags = elementTags;
        }
    }
}
