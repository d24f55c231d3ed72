/*
 * Event data naming one clip info record by its string id and the numeric ServerId of its device;
 * both are set only by the constructor.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class ClipInfoIdEventArgs : EventArgs
    {
        public ClipInfoIdEventArgs(uint serverId, string clipInfoId)
        {
            ServerId = serverId;
            ClipInfoId = clipInfoId;
        }

        /// <summary>
        /// ClipInfoId
        /// </summary>
        public string ClipInfoId { get; private set; }

        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }
    }
}
