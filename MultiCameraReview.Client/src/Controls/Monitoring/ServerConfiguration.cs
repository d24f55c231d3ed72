using System.Collections.Generic;
using Lib.Common.Enum;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// What the monitoring knows of one server: its name, ip, frame rate and recorders.
    /// </summary>
    public class ServerConfiguration
    {
        public ServerConfiguration()
        {
            RecorderNames = new List<string>();
            RecordersInLayout = new List<int>();
        }

        public string ServerName { get; set; }

        public string ServerIp { get; set; }

        public FrameRate FrameRate { get; set; }

        /// <summary>
        /// Recorder names by recorder index.
        /// </summary>
        public List<string> RecorderNames { get; set; }

        /// <summary>
        /// Indexes of the recorders shown in the current layout.
        /// </summary>
        public List<int> RecordersInLayout { get; set; }
    }
}
