/*
 * Event data for a clip removal, giving the removed ClipId and the numeric ServerId of the device
 * it was on; both are read-only after construction.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class ClipRemovedEventArgs : EventArgs
    {
        public ClipRemovedEventArgs(uint serverId, string clipId)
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
