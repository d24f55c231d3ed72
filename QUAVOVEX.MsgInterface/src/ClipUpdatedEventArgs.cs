/*
 * Event data for a clip update that pairs the ClipInfo from before the change with the one after
 * it.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class ClipUpdatedEventArgs : EventArgs
    {
        public ClipUpdatedEventArgs(ClipInfo oldClipInfo, ClipInfo newClipInfo)
        {
            OldClipInfo = oldClipInfo;
            NewClipInfo = newClipInfo;
        }

        public ClipInfo OldClipInfo { get; private set; }
        public ClipInfo NewClipInfo { get; private set; }
    }
}
