/*
 * Turns a camera configuration's slots into recorder lists. GetRecorders picks either all slots or
 * only those marked m_bChannelInfoEnable, and GetBusketRecorders wraps them as recorder info
 * entries.
 */
using MultiCameraReview.Common.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace MultiCameraReview.Common
{
    public static class CameraConfigSExtension
    {
        public static PlayerConfigurationInfo GetBusketRecorders(this CameraConfig_S config)
        {
            PlayerConfigurationInfo result = new PlayerConfigurationInfo();
            // Takes every slot, not only enabled ones, and passes the m_bChannelInfo lambda to
            // ForEach as its selection. A slot that is not enabled is added with server and
            // channel IDs of 0.
            GetRecorders(config, justNeedDownLoad:false).ForEach((o) =>
            {
                result.Add(
                    new PlayerConfigurationRecorderInfo(o.m_dwIndex,
                    o.m_bChannelInfoEnable ? o.stCameraInfo.m_dwServerID : 0,
                    o.m_bChannelInfoEnable ? o.stCameraInfo.m_dwChannelID : 0));
            }, o => o.m_bChannelInfo);

            return result;
        }

        internal static IEnumerable<CustomCameraInfo_S> GetRecorders(this CameraConfig_S config, bool justNeedDownLoad = true)
        {
            if (justNeedDownLoad)
            {
                return config.m_Cameras.Where(o => o.m_bChannelInfoEnable).ToList();
            }
            return config.m_Cameras.ToList();
        }
    }
}
