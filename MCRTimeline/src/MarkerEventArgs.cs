using Lib.Common.Time;
using System;

namespace MCRTimeline
{
    /// <summary>
    /// Raised for marker navigation; all fields but Keywords are fixed at construction.
    /// </summary>
    public class MarkerEventArgs : EventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="timeCode">时间</param>
        /// <param name="markerType">类型</param>
        /// <param name="markerId">ID</param>
        /// <param name="markerName">名称</param>
        public MarkerEventArgs(TimeCode timeCode, MarkerType markerType, string markerId, string markerName)
        {
            TimeCode = timeCode;
            MarkerType = markerType;
            MarkerId = markerId;
            MarkerName = markerName;
        }

        /// <summary>
        /// ID
        /// </summary>
        public string MarkerId { get; private set; }

        /// <summary>
        /// 时间
        /// </summary>
        public TimeCode TimeCode { get; private set; }

        /// <summary>
        /// 类型
        /// </summary>
        public MarkerType MarkerType { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string MarkerName { get; private set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public string[] Keywords { get; set; }
    }
}
