using System.Collections.Generic;
using System.Linq;
using Lib.Common.Enum;
using Lib.Common.Time;
using MultiCameraReview.Common;
using MultiCameraReview.Common.Extensions;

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

        /// <summary>
        /// The configuration of the servers ServerManager keeps: name, ip, frame rate and recorder names.
        /// </summary>
        public static IDictionary<int, ServerConfiguration> BuildConfiguration()
        {
            var configuration = new Dictionary<int, ServerConfiguration>();
            foreach (var server in ServerManager.ServerList.ToList())
            {
                var standard = new ServerStandardInfo();
                server.GetStandardType(ref standard);
                var serverConfiguration = new ServerConfiguration
                {
                    ServerName = server.BuildServerName(),
                    ServerIp = server.ServerIp,
                    FrameRate = standard.TimeCodeStandard_E.ToFrameRate()
                };
                for (var channel = 0; channel < server.ChannelCount; channel++)
                {
                    var channelInfo = ServerManager.GetChannelInfo(server.ServerId, (byte)channel);
                    serverConfiguration.RecorderNames.Add(channelInfo != null ? channelInfo.Name : string.Empty);
                }
                configuration[(int)server.ServerId] = serverConfiguration;
            }
            return configuration;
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
