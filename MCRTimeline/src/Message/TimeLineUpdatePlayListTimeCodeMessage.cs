/*
 * An MVVM Light message bundling a name, a timecode, a marker id and a mode type, all read-only
 * after construction.
 */
using GalaSoft.MvvmLight.Messaging;
using Lib.Common.Time;
using MultiCameraReview.Core.Core;

namespace MCRTimeline.Message
{
    public class TimeLineUpdatePlayListTimeCodeMessage : MessageBase
    {
        public string Name { get; private set; }

        public TimeCode TimeCode { get; private set; }

        public string MakerId { get; private set; }

        public ModeType ClipModeType { get; private set; }
        /// <summary>
        /// The clipType argument is stored in ClipModeType, and makerId in MakerId.
        /// </summary>
        public TimeLineUpdatePlayListTimeCodeMessage(string name, TimeCode timeCode, string makerId,ModeType clipType)
        {
            Name = name;
            TimeCode = timeCode;
            MakerId = makerId;
            ClipModeType = clipType;
        }
    }
}
