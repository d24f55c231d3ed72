/*
 * Event data pairing a raw channel event struct with a separately supplied take status.
 */
using ObroRen;
using System;
using System.Runtime.CompilerServices;

namespace MultiCameraReview.Common
{
    public class ChannelEventArgs : EventArgs
    {
        public ChannelEvent_S ChannelEventS { get; private set; }

        public bool IsTake
        {
            // Reads the struct's own statuses, not Status: true only for a change from previous
            // status 0 to TAKE.
            get { return ChannelEventS._PrevStatus == 0 && ChannelEventS._Status == ChannelTakeStatus.TAKE; }
        }

        public ChannelTakeStatus Status { get; private set; }

        public ChannelEventArgs(ChannelEvent_S channelEvent, ChannelTakeStatus status)
        {
            ChannelEventS = channelEvent;
            Status = status;
        }
    }
}
