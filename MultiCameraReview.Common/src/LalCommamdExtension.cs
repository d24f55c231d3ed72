/*
 * Extension methods on the LAL command event struct. One reports success when the error code is
 * zero. The other logs a failed command with its reason, parameters and tag, and returns the
 * reason text.
 */
namespace MultiCameraReview.Common
{
    using System.Diagnostics;

    using Lib.Base;
    using Lib.Base.Extensions;

    using MultiCameraReview.Common.Extensions;
    using MultiCameraReview.Core;
    using MultiCameraReview.Core.Helper;

    using ObroRen;

    /// <summary>
    /// The LAL Command扩展
    /// </summary>
    public static class LalCommamdExtension
    {
        /// <summary>
        /// 是否成功.
        /// </summary>
        /// <param name="stcmdEventInfo">
        /// LAL_COMMAND_EVENT_INFO结构体对象.
        /// </param>
        /// <returns>
        /// true：操作成功，false：操作失败.
        /// </returns>
        public static bool Sucss(this LAL_COMMAND_EVENT_INFO stcmdEventInfo)
        {
            // Only an error code of exactly zero counts as success; any other value is a failure.
            return stcmdEventInfo.dwCommandErrorCode == 0u;
        }

        public static string TraceErrorCommandInfo(this LAL_COMMAND_EVENT_INFO commandInfo, string errorContent)
        {
            // The reason bytes are decoded with the default encoding, and trailing zero characters
            // are trimmed.
            var r = commandInfo.szErrorReason.GetString(EncodingHelper.DefaultEncoding).TrimEndZero();
            // The format placeholders are not in argument order: {0} is errorContent, {1} is the
            // XML of cmdInfo, {2} is the reason and {3} is the tag.
            LogWriter.Write(
                      TraceEventType.Error,
                      "LAL::{0} failed. Reason: {2}, GUID:{3}, Param:{1}",
                        errorContent,
                        commandInfo.cmdInfo.ToXml(),
                        r,
                        commandInfo.sztag.GetString());
            // Returns the trimmed reason so the caller can show it after logging.
            return r;
        }
    }
}
