/*
 * Pairs a server ID with a channel-info struct that StructHelper.AllocMemory prepares when the
 * object is built.
 */
using ObroRen;

namespace MultiCameraReview.Common
{
    public class LAL_ServerChannelInfo
    {
        public uint m_ServerID;
        public LAL_CHANNELINFO pChannelInfo;

        public LAL_ServerChannelInfo(uint serverid)
        {
            m_ServerID = serverid;
            StructHelper.AllocMemory(ref pChannelInfo);
        }
    }
}
