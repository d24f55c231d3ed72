using ObroRen;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// A channel event of the library: the channel status and the server it came from.
    /// </summary>
    public struct ChannelEvent_S
    {
        public LAL_EVENT emEvent;
        public uint serverId;
        public LAL_CHANNEL_STATUS_INFO stChInfo;
        public ChannelTakeStatus _PrevStatus;
        public ChannelTakeStatus _Status;
    }//CHANNEL_EVENT_S
}
