/*
 * Event data delivering the ClipInfo records fetched from one device with the given ServerId; the
 * ReadOnlyCollection is stored as passed, so it reflects later changes to the list it wraps.
 */
using System;
using System.Collections.ObjectModel;

namespace QUAVOVEX.MsgInterface
{
    public class ClipsGetedEventArgs : EventArgs
    {
        public ClipsGetedEventArgs(uint serverId, ReadOnlyCollection<ClipInfo> clipInfos)
        {
            ServerId = serverId;
            ClipInfos = clipInfos;
        }


        /// <summary>
        /// 设备Id。
        /// </summary>
        public uint ServerId { get; private set; }


        /// <summary>
        /// 三实例片段。
        /// </summary>
        public ReadOnlyCollection<ClipInfo> ClipInfos { get; private set; }
    }
}
