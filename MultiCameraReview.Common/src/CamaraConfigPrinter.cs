/*
 * Writes player configuration to LogWriter at Information level, every line prefixed with
 * "ComponentsPresenter::". Each print starts with a banner that names the caller and is centred in
 * a run of pad characters. PrintPlayerBusket then logs the channel counts and one line per camera
 * from PlayerConfigurationManager's basket. PrintConfig logs the current camera config as XML.
 * PrintApplicationHeader frames the centred text between two full-width rule lines.
 */
using Lib.Base;
using Lib.Base.Extensions;
using MultiCameraReview.Core.Helper;

// ReSharper disable once CheckNamespace
namespace MultiCameraReview.Common
{
    /// <summary>
    /// 打印配置信息
    /// </summary>
    public static class CamaraConfigPrinter
    {

        /// <summary>
        /// 打印播放器配置
        /// </summary>
        /// <param name="callMethod"></param>
        public static void PrintPlayerBusket(string callMethod)
        {
            // The banner is 120 characters wide and padded with '<'.
            InvokePrint(@"PrintPlayerBusket -> {0}", 120, '<', callMethod);
            var bucket = PlayerConfigurationManager.Instance.PlayerConfigrautionBasket;

            LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                    string.Format(@"ComponentsPresenter::PrintConfig  channelNum:{0} enableNum:{1} ",
                        bucket.m_dwChannelNum, bucket.m_dwEnableNum));
            // i counts cameras in enumeration order and is logged alongside m_dwIndex; the two can
            // differ.
            int i = 0;
            foreach (var fiu in bucket.m_Cameras)
            {
                var camera = fiu;
                LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                    string.Format(@"ComponentsPresenter::PrintCameraConfig index:{0} cameraIndex:{1} fourTimes:{2} enable:{3} serverId:{4} channelId:{5} serverIp:{6} serverName:{7} channelName:{8} trainId:{9} fieldId:{10} seqNumber:{11}.",
                        i++,
                        camera.m_dwIndex,
                        camera.m_bFourTimes,
                        camera.m_bChannelInfo,
                        camera.stCameraInfo.m_dwServerID,
                        camera.stCameraInfo.m_dwChannelID,
                        camera.stCameraInfo.m_szServerIP.ToDefaultCodingString(),
                        camera.stCameraInfo.m_szServerName.ToDefaultCodingString(),
                        camera.stCameraInfo.m_szChannelName.ToDefaultCodingString(),
                        camera.stCameraInfo.m_szTrainID.ToDefaultCodingString(), //trainID
                        camera.stCameraInfo.m_dwFieldID,
                        camera.stCameraInfo.m_dwSeqNumber));
            }
        }

        public static void PrintConfig(string callMethod)
        {
            InvokePrint(@"CallMethod->{0}", 120, '<', callMethod);
            // The whole configuration goes out as one log entry.
            var strConfig=PlayerConfigurationManager.Instance.GetCurrentCameraConfig().ToXml();
            LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                @"ComponentsPresenter::PrintConfig " + strConfig);
        }

        public static void PrintLayLoadHrader()
        {
            // With the text "Layout Load" (11 characters), this prints a 120-star rule, then 54
            // stars, the text and 55 stars, then another 120-star rule.
            PrintApplicationHeader(@"{0}", 120, '*', "Layout Load");
        }

        /// <summary>
        /// Writes three lines in order: a rule of lenght pad characters, the centred text from
        /// InvokePrint, and the same rule again.
        /// </summary>
        public static void PrintApplicationHeader(string formatString, int lenght, char padChar, params object[] @params)
        {
            LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                @"ComponentsPresenter::" + "".PadLeft(lenght, padChar));
            InvokePrint(formatString,lenght,padChar,@params);
            LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                @"ComponentsPresenter::" + "".PadLeft(lenght, padChar));
        }

        private static void InvokePrint(string formatString, int lenght, char padChar, params object[] @params)
        {
            var logInfo = string.Format(formatString, @params);
            // Text wider than the requested width doubles the width once. For example, a
            // 130-character text at width 120 is centred in 240. Text longer than the doubled
            // width gets no padding at all.
            if (logInfo.Length > lenght)
            {
                lenght = lenght * 2;
            }
            // PadLeft to (width + text length) / 2 puts the extra character of an odd remainder on
            // the right. PadRight then fills the line to the full width.
            LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                @"ComponentsPresenter::" + logInfo.PadLeft((lenght + logInfo.Length) / 2, padChar).PadRight(lenght, padChar));
        }

    }
}
