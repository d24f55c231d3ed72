/*
 * Immutable header of one playlist: the ServerId of its device, its PlaylistId and its name. It
 * holds the same values as PlaylistHeaderEventArgs minus the reference timecode.
 */
namespace QUAVOVEX.MsgInterface
{
    public class PlaylistHeaderInfo
    {
        public PlaylistHeaderInfo(uint serverId, string playlistId, string name)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            Name = name;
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
    }
}
