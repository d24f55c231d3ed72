/*
 * Immutable description of one group loop in a playlist: its numeric id, the item range from
 * FirstIndex to LastIndex, the loop count, and the playlist and device it belongs to.
 */
namespace QUAVOVEX.MsgInterface
{
    public class PlaylistGroupLoop
    {
        public PlaylistGroupLoop(int groupLoopId, int firstIndex, int lastIndex, int groupLoopCount, string playlistId,uint serverId)
        {
            GroupLoopId = groupLoopId;
            FirstIndex = firstIndex;
            LastIndex = lastIndex;
            GroupLoopCount = groupLoopCount;
            PlaylistId = playlistId;
            ServerId = serverId;


        }

        public int GroupLoopId { get; private set; }

        // Head clip Index
        public int FirstIndex { get; private set; }

        /// <summary>
        /// Indices here are int, wider than the ushort indices in GroupLoopEventArgs.
        /// </summary>
        public int LastIndex { get; private set; }

        public int GroupLoopCount { get; private set; }

        public string PlaylistId { get; private set; }


        public uint ServerId { get; private set; }
    }
}
