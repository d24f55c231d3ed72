using System;
using System.Collections.Generic;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.DataModel.Message.Monitoring;
using MultiCameraReview.DataModel.Monitoring;
using MultiCameraReview.DataModel.Monitoring.Native;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Turns the native data-access snapshot into the recorder, past-process and live-process
    /// monitoring messages (one entry per server and recorder, in server order).
    /// </summary>
    public class DataAccessMonitoring : IDataAccessMonitoring
    {
        public static IDataAccessMonitoring Instance { get; set; }

        public void NotifyDataChanged(NativeDataAccessInfo newData)
        {
            if (newData == null)
            {
                return;
            }

            var recorderInfos = new List<RecorderMonitoringInfo>();
            foreach (var serverRecInfo in newData.NativeServerRecInfo)
            {
                var serverId = (int)serverRecInfo.XtServerSerialNumber;
                for (var recorderIndex = 0; recorderIndex < serverRecInfo.RecInfo.Length; recorderIndex++)
                {
                    var recInfo = serverRecInfo.RecInfo[recorderIndex];
                    recorderInfos.Add(new RecorderMonitoringInfo
                    {
                        XtServerSerialNumber = serverRecInfo.XtServerSerialNumber,
                        ServerName = ServerConfigurationProvider.Instance.GetServerName(serverId),
                        RecorderIndex = recorderIndex,
                        RecorderName = ServerConfigurationProvider.Instance.GetRecoderName(serverId, recorderIndex),
                        MissedLiveFrameCounter = recInfo.MissedLiveFrameCounter,
                        LivePosition = ServerConfigurationProvider.Instance.GetTimecodeFromField(serverId, recorderIndex, recInfo.LivePositionField),
                        LivePositionStart = ServerConfigurationProvider.Instance.GetTimecodeFromField(serverId, recorderIndex, recInfo.LivePositionStartField),
                        FramePosition = ServerConfigurationProvider.Instance.GetTimecodeFromField(serverId, recorderIndex, recInfo.FramePositionField)
                    });
                }
            }
            MessageSender.SendMessage(new RecorderInfoMessage { ChangedMonitoringInfo = recorderInfos });

            var pastProcessInfos = new List<PastProcessMonitoringInfo>();
            foreach (var pastProcessInfo in newData.NativePastProcessInfo)
            {
                pastProcessInfos.Add(new PastProcessMonitoringInfo
                {
                    GetBlockLoopStarted = pastProcessInfo.GetBlockLoopStarted,
                    KeepPastLoopStarted = pastProcessInfo.KeepPasLoopStarted,
                    BlockLoopExecutionCounter = pastProcessInfo.BlockLoopExecutionCounter,
                    ProcessInfo = ToProcessInfo(pastProcessInfo.NativeProcessInfo)
                });
            }
            MessageSender.SendMessage(new PastProcessInfoMessage { ChangedMonitoringInfo = pastProcessInfos });

            var liveProcessInfos = new List<LiveProcessMonitoringInfo>();
            foreach (var liveProcessInfo in newData.NativeLiveProcessInfo)
            {
                liveProcessInfos.Add(new LiveProcessMonitoringInfo
                {
                    // LastLiveTime is the FILETIME (UTC) of the process' last keep-alive.
                    ElapsedTimeSinceLastKeepAlive = DateTime.UtcNow - DateTime.FromFileTimeUtc(liveProcessInfo.LastLiveTime),
                    ProcessInfo = ToProcessInfo(liveProcessInfo.NativeProcessInfo)
                });
            }
            MessageSender.SendMessage(new LiveProcessInfoMessage { ChangedMonitoringInfo = liveProcessInfos });
        }

        private static ProcessInfo ToProcessInfo(NativeProcessInfo nativeProcessInfo)
        {
            return new ProcessInfo
            {
                ProcessStatus = (ProcessStatus)(int)nativeProcessInfo.ProcessStatus,
                XtServerSerialNumber = nativeProcessInfo.XtServerSerialNumber
            };
        }
    }
}
