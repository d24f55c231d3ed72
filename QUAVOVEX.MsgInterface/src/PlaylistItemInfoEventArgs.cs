/*
 * Event data carrying one PlaylistItemInfo with its PlaylistId and ServerId, plus an EpstAnswerTo
 * value chosen by the sender.
 */
using System;
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface
{
    public sealed class PlaylistItemInfoEventArgs : EventArgs
    {
        public PlaylistItemInfoEventArgs(uint serverId, string playlistId, PlaylistItemInfo playlistItemInfo,
            EpstAnswerTo epstAnswerTo)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            PlaylistItemInfo = playlistItemInfo;
            // EpstAnswerTo comes from Lib.Common.Enum and is passed through unchanged; this class
            // only stores it.
            EpstAnswerTo = epstAnswerTo;
        }

        /// <summary>
        /// 设备ID。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// 播表ID。
        /// </summary>
        public string PlaylistId { get; private set; }

        public PlaylistItemInfo PlaylistItemInfo { get; private set; }

        /// <summary>
        /// 回答方式
        /// </summary>
        public EpstAnswerTo EpstAnswerTo { get; private set; }
    }
}
