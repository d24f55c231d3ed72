using System.Collections.Generic;
using System.Linq;
using Lib.Common.Enum;
using Lib.Common.Time;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Answers the monitoring's server questions from the configuration it was initialized with.
    /// </summary>
    public class ServerConfigurationProvider : IServerConfigurationProvider
    {
        #region Static

        public static IServerConfigurationProvider Instance { get; set; }

        public static void Initialize(IServerConfigurationProvider instance, IDictionary<int, ServerConfiguration> configuration)
        {
            Instance = instance;
            Instance.Initialize(configuration);
        }

        #endregion

        private IDictionary<int, ServerConfiguration> _configuration = new Dictionary<int, ServerConfiguration>();

        public void Initialize(IDictionary<int, ServerConfiguration> configuration)
        {
            _configuration = configuration ?? new Dictionary<int, ServerConfiguration>();
        }

        public TimeCode GetTimecodeFromField(int serverId, int recorderIndex, uint field)
        {
            return TimeCode.FromTotalFields(field, GetFrameRate(serverId));
        }

        public FrameRate GetFrameRate(int serverId)
        {
            ServerConfiguration server;
            return _configuration.TryGetValue(serverId, out server) ? server.FrameRate : FrameRate.DNONE;
        }

        public string GetRecoderName(int serverId, int recorderIndex)
        {
            ServerConfiguration server;
            if (_configuration.TryGetValue(serverId, out server) && recorderIndex < server.RecorderNames.Count)
            {
                return server.RecorderNames[recorderIndex];
            }
            return string.Empty;
        }

        public string GetServerName(int serverId)
        {
            ServerConfiguration server;
            return _configuration.TryGetValue(serverId, out server) ? server.ServerName : serverId.ToString();
        }

        public string GetServerNameFromIp(string serverIp)
        {
            var server = _configuration.Values.FirstOrDefault(s => s.ServerIp == serverIp);
            return server != null ? server.ServerName : serverIp;
        }

        public int GetChannelCount(int serverId)
        {
            ServerConfiguration server;
            return _configuration.TryGetValue(serverId, out server) ? server.RecorderNames.Count : 0;
        }

        public bool IsRecorderInLayout(int serverId, int recorderIndex)
        {
            ServerConfiguration server;
            return _configuration.TryGetValue(serverId, out server) && server.RecordersInLayout.Contains(recorderIndex);
        }
    }
}
