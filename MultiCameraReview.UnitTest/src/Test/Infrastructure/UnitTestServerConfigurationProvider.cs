/*
 * Server configuration provider that answers from its arguments alone: Initialize does nothing,
 * names are built from the input, and timecode, frame rate and channel count are constants. For
 * example, server 5 maps to "5MappedName", and recorders 0 and 2 are in the layout while recorder
 * 1 is not.
 */
using MultiCameraReview.Controls.Monitoring;
using System.Collections.Generic;
using Lib.Common.Enum;
using Lib.Common.Time;

namespace MultiCameraReview.Test.Infrastructure
{
    public class UnitTestServerConfigurationProvider : IServerConfigurationProvider
    {
        public TimeCode GetTimecodeFromField(int serverId, int recorderIndex, uint field)
        {
            return new TimeCode();
        }

        public FrameRate GetFrameRate(int serverId)
        {
            return FrameRate.DNONE;
        }

        public string GetRecoderName(int serverId, int recorderIndex)
        {
            // Every recorder name is empty, which matches the RecorderName the monitoring tests
            // expect.
            return string.Empty;
        }

        public string GetServerName(int serverId)
        {
            return $"{serverId}MappedName";
        }

        public string GetServerNameFromIp(string serverIp)
        {
            return $"{serverIp}MappedIp";
        }

        public void Initialize(IDictionary<int, ServerConfiguration> configuration)
        {
        }

        public int GetChannelCount(int serverId)
        {
            return 1;
        }

        public bool IsRecorderInLayout(int serverId, int recorderIndex)
        {
            // Even indexes are in the layout; a negative odd index gives a remainder of -1 and is
            // also treated as not in the layout.
            return recorderIndex % 2 == 0;
        }
    }
}
