/*
 * Immutable snapshot of one playback channel's real-time state: the playlist or clip it is on, its
 * local and user timecodes, speed, status, position and clip count in the list, recording
 * progress, loop mode, and its IsPrimaryTc flag with ShortIn and ShortOut values. Every value is
 * set once through the constructor, whose parameters follow the property order.
 */
using Lib.Common.Enum;
using Lib.Common.Time;

namespace QUAVOVEX.MsgInterface
{
    public sealed class RealTimeChannelItem
    {
        /// <summary>
        /// 播出设备编号。
        /// </summary>
        public ChannelId ChannelId { get; private set; }

        /// <summary>
        /// Playlist or Clip Id.
        /// </summary>
        public string PlaylistIdOrClipId { get; private set; }

        /// <summary>
        /// 本地时间码。
        /// </summary>
        public TimeCode LTc { get; private set; }

        /// <summary>
        /// 用户时间码。
        /// </summary>
        public TimeCode UserTc { get; private set; }

        /// <summary>
        /// 用户时间码类型。
        /// </summary>
        public UserTcType UserTcType { get; private set; }

        /// <summary>
        /// 播出速度。
        /// </summary>
        public int Speed { get; private set; }

        /// <summary>
        /// 播出状态。
        /// </summary>
        public ChannelStatus ChannelStatus { get; private set; }

        /// <summary>
        /// 播出的当前位置。
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// 播出列表中片段的个数。
        /// </summary>
        public int ClipCount { get; private set; }

        /// <summary>
        /// 当前正在录制的场数。
        /// </summary>
        public int RecordedField { get; private set; }

        /// <summary>
        ///  Loop Mode，对特技有用
        /// </summary>
        public LoopMode LoopMode { get; private set; }

        /// <summary>
        /// ShortIn and ShortOut are signed ints, unlike the uint offsets kept in ClipInfo.
        /// </summary>
        public bool IsPrimaryTc { get; private set; }
        public int ShortIn { get; private set; }
        public int ShortOut { get; private set; }

        public RealTimeChannelItem(ChannelId channelId, string playlistIdOrClipId, TimeCode lTc, TimeCode userTc,
            UserTcType userTcType, int speed, ChannelStatus channelStatus, int index, int clipCount, int recordedField,
            LoopMode loopMode, bool isPrimaryTc, int shortIn, int shortOut)
        {
            ChannelId = channelId;
            // PlaylistIdOrClipId holds either kind of id; this class keeps no flag telling which
            // one it is.
            PlaylistIdOrClipId = playlistIdOrClipId;
            LTc = lTc;
            UserTc = userTc;
            UserTcType = userTcType;
            // Speed is a signed int, so it can hold negative values.
            Speed = speed;
            ChannelStatus = channelStatus;
            Index = index;
            ClipCount = clipCount;
            RecordedField = recordedField;
            LoopMode = loopMode;
            IsPrimaryTc = isPrimaryTc;
            ShortIn = shortIn;
            ShortOut = shortOut;
        }
    }
}
