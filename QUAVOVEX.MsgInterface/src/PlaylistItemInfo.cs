/*
 * Record of one playlist entry: the clip it plays, its in timecode, offsets, speed, effect types
 * and bounds. All values are set in the constructor; only Index and the two effect types are
 * publicly writable. PlaylistInfo rewrites Index when it renumbers and sums OutOffset into its
 * Duration. ToLogString gives a single-line dump for logging.
 */
using System;
using Lib.Common.Enum;
using Lib.Common.Time;
namespace QUAVOVEX.MsgInterface
{
    public class PlaylistItemInfo
    {
        /// <summary>
        /// Parameter order differs from the property order: audioInBound and videoInBound come
        /// after audioEffectDuration, and duration is stored in Durantion.
        /// </summary>
        public PlaylistItemInfo(uint serverId, string playlistId, int index, string clipId, string clipName, TimeCode tcIn, uint outOffset, uint speed, VideoEffectType videoEffectType, AudioEffectType audioEffectType, uint videoOutBound, uint videoEffectDuration, uint audioOutBound, uint audioEffectDuration,uint audioInBound,uint videoInBound,uint duration)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            Index = index;
            ClipId = clipId;
            ClipName = clipName;
            TcIn = tcIn;
            OutOffset = outOffset;
            Speed = speed;
            VideoEffectType = videoEffectType;
            AudioEffectType = audioEffectType;
            VideoOutBound = videoOutBound;
            VideoEffectDuration = videoEffectDuration;
            AudioOutBound = audioOutBound;
            AudioEffectDuration = audioEffectDuration;
            AudioInBound = audioInBound;
            VideoInBound = videoInBound;
            Durantion = duration;
        }

        public uint ServerId { get; private set; }
        public string PlaylistId { get; private set; }
        /// <summary>
        /// Writable so PlaylistInfo.ReIndex can renumber items after inserts and removals; it
        /// should match the item's list position.
        /// </summary>
        public int Index { get; set; }
        public string ClipId { get; private set; }
        public string ClipName { get; private set; }
        public TimeCode TcIn { get; private set; }
        /// <summary>
        /// Each item's OutOffset is what PlaylistInfo adds up to get the playlist Duration.
        /// </summary>
        public uint OutOffset { get; private set; }
        public uint Speed { get; private set; }
        public VideoEffectType VideoEffectType { get; set; }
        public AudioEffectType AudioEffectType { get; set; }
        public uint VideoOutBound { get; private set; }
        public uint VideoEffectDuration { get; private set; }
        public uint AudioOutBound { get; private set; }
        public uint AudioEffectDuration { get; private set; }
        public uint AudioInBound { get; private set; }
        public uint VideoInBound { get; private set; }
        public uint Durantion { get; private set; }

        /// <summary>
        /// Formats fifteen fields into one line; AudioInBound and VideoInBound are not among them.
        /// </summary>
        public string ToLogString()
        {
            return string.Format(
                " ServerIds:{0},  PlaylistId :{1},  Index :{2},  ClipId:{3}, ClipName:{4},  TcIn:{5}, OutOffset:{6}, Speed:{7}, VideoEffectType:{8}, AudioEffectType:{9}, VideoOutBound:{10}, VideoEffectDuration:{11}, AudioOutBound :{12}, AudioEffectDuration: {13}, Duration:{14}",
                ServerId, PlaylistId, Index, ClipId, ClipName, TcIn, OutOffset, Speed, VideoEffectType, AudioEffectType,
                VideoOutBound, VideoEffectDuration, AudioOutBound, AudioEffectDuration, Durantion);
        }
    }
}
