/*
 * Event data naming one clip by its string ClipId on the device with the given numeric ServerId;
 * both values are fixed at construction.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class ClipIdEventArgs : EventArgs
    {
        public ClipIdEventArgs(uint serverId, string clipId)
        {
            ServerId = serverId;
            ClipId = clipId;
        }

        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// ClipId。
        /// </summary>
        public string ClipId { get; private set; }
    }
}
