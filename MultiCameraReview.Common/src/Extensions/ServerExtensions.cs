using System;
using Lib.Base;
using ObroRen;

namespace MultiCameraReview.Common.Extensions
{
    /// <summary>
    /// Server Extensions
    /// </summary>
    public static class ServerExtensions
    {
        /// <summary>
        /// Build server name
        /// </summary>
        /// <param name="server"></param> 
        public static String BuildServerName(this Server server)
        {
            // Trim throws on a null name. A blank name falls back to the numeric server id.
            String result = server.ServerName.Trim();
            if (result.IsNullOrEmpty())
                result = server.ServerId.ToString();

            return result;
        }

        /// <summary>
        /// Get server's TimeCode Type
        /// </summary>
        /// <param name="channeldetail"></param> 
        public static LAL_TIMECODE_TYPE GetServerTimeCodeType(this LAL_CHANNELDETAIL channeldetail)
        {
            return channeldetail.GetServerTimeCode().TimecodeType_E;
        }

        /// <summary>
        /// Get server's TimeCode Standerd Type
        /// </summary>
        /// <param name="channeldetail"></param> 
        public static LAL_TIMECODE_STANDARD GetServerTimeCodeStanderType(this LAL_CHANNELDETAIL channeldetail)
        {
            return channeldetail.GetServerTimeCode().TimecodeStandard_E;

        }

        /// <summary>
        /// Get server's time code
        /// </summary>
        /// <param name="channeldetail"></param> 
        public static LAL_TIMECODE GetServerTimeCode(this LAL_CHANNELDETAIL channeldetail)
        {
            // The time code is taken from the channel's last LTC value.
            return channeldetail.lastLTC;
        }
    }
}
