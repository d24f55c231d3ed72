/*
 * Turns native event notifications into calls on ServerManager. The public ParseEvent reads the
 * structure at the given address, choosing the structure type by event kind. Channel events are
 * wrapped in a ChannelEvent_S and passed through the private overload, while recorder status goes
 * straight to ServerManager.
 */
using System;

using Lib.Common;

using ObroRen;

namespace MultiCameraReview.Common
{
    internal class LinXChannelEventParser : ParserBase
    {
        /// <summary>
        /// pChInfo is used as the address of an unmanaged structure. Event kinds outside the three
        /// listed cases are ignored and nothing is read from the address.
        /// </summary>
        public void ParseEvent(LAL_EVENT dwEvent, int pChInfo)
        {
            switch (dwEvent)
            {
                case LAL_EVENT.LAL_EVENT_CHANNEL_STATUS:
                case LAL_EVENT.LAL_EVENT_CHANNEL_USERCONFIGCHANGED:
                    // Both channel event kinds share one layout, LAL_CHANNEL_STATUS_INFO, so the
                    // memory is read the same way and the event kind is kept in emEvent to tell
                    // them apart later.
                    var stChEvent = new ChannelEvent_S
                    {
                        emEvent = dwEvent,
                        stChInfo =
                            (LAL_CHANNEL_STATUS_INFO)
                                System.Runtime.InteropServices.Marshal.PtrToStructure(
                                    new IntPtr(pChInfo),
                                    typeof(LAL_CHANNEL_STATUS_INFO))
                    };
                    // Copies the server ID out of the marshalled info so it is also held on the
                    // event itself.
                    stChEvent.serverId = stChEvent.stChInfo.dwServerID;
                    ParseEvent(stChEvent);
                    break;
                case LAL_EVENT.LAL_EVENT_RECORDER_STATUS:
                    ServerManager.RecorderInfoChanged(
                       (LAL_RECORDER_INFO)
                           System.Runtime.InteropServices.Marshal.PtrToStructure(
                               new IntPtr(pChInfo),
                               typeof(LAL_RECORDER_INFO)));
                    break;
            }
        }

        /// <summary>
        /// Second dispatch on the same event kind. A status change passes the whole event, while a
        /// user configuration change passes only the channel info.
        /// </summary>
        private void ParseEvent(ChannelEvent_S stEvent)
        {
            switch (stEvent.emEvent)
            {
                case LAL_EVENT.LAL_EVENT_CHANNEL_STATUS:
                    ServerManager.UpdateChannelDetailInfo(stEvent);
                    break;
                case LAL_EVENT.LAL_EVENT_CHANNEL_USERCONFIGCHANGED:
                    ServerManager.UserConfigChanged(stEvent.stChInfo);
                    break;
            }
        }

    }
}
