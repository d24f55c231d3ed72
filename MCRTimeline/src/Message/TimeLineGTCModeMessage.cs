/*
 * A plain message class pairing a GTCType with the current ModeType; both are read-only after the
 * constructor sets them.
 */
using MultiCameraReview.Core.Core;

namespace MCRTimeline.Message
{
    public class TimeLineGTCModeMessage
    {
        public GTCType GtcType { get; private set; }

        public TimeLineGTCModeMessage(GTCType gtcType,ModeType currentModeType)
        {
            GtcType = gtcType;
            CurrentModeType = currentModeType;
        }

        public ModeType CurrentModeType { get; private set; }
    }
}
