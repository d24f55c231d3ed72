/*
 * Holds one clip's name, id, in and out timecodes and guard-band bounds for the clip bar. The
 * constructor sets all six. Afterwards only TcOutTimeCode, ServerName, ChannelName, Index and
 * Total can be reassigned. Index and Total start at zero, since the constructor leaves them alone.
 */
using System;
using Lib.Common.Time;
using GalaSoft.MvvmLight;

namespace MCRTimeline.Model
{
    /// <summary>
    /// クリップバーのクリップ情報が入っているオブジェクト
    /// </summary>
    public class ClipBarItemInfo : ObservableObject
    {
        public String ClipName { get; private set; }

        public String ClipGuid { get; private set; }

        public TimeCode TcInTimeCode { get; private set; }

        /// <summary>
        /// Publicly settable, unlike TcInTimeCode, so the out-point can move after construction.
        /// </summary>
        public TimeCode TcOutTimeCode { get; set; }
		public TimeCode GBInTimeCode { get; private set; }

		public TimeCode GBOutTimeCode { get; private set; }

		public String ServerName { get; set; }

		public String ChannelName { get; set; }

		public int Index { get; set; }

        public int Total { get; set; }

        public ClipBarItemInfo(string clipName, string clipGuid, TimeCode tcInTimeCode, TimeCode tcOutTimeCode, TimeCode gbInTimeCode, TimeCode gbOutTimeCode)
        {
            ClipName = clipName;
            ClipGuid = clipGuid;
            TcInTimeCode = tcInTimeCode;
            TcOutTimeCode = tcOutTimeCode;
            GBInTimeCode = gbInTimeCode;
            GBOutTimeCode = gbOutTimeCode;
        }
    }
}
