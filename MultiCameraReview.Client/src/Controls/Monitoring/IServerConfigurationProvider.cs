using System.Collections.Generic;
using Lib.Common.Enum;
using Lib.Common.Time;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Server and recorder names, frame rates and layout membership that the monitoring shows.
    /// </summary>
    public interface IServerConfigurationProvider
    {
        TimeCode GetTimecodeFromField(int serverId, int recorderIndex, uint field);

        FrameRate GetFrameRate(int serverId);

        string GetRecoderName(int serverId, int recorderIndex);

        string GetServerName(int serverId);

        string GetServerNameFromIp(string serverIp);

        void Initialize(IDictionary<int, ServerConfiguration> configuration);

        int GetChannelCount(int serverId);

        bool IsRecorderInLayout(int serverId, int recorderIndex);
    }
}
