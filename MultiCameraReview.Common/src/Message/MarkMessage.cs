/*
 * Messenger payload pairing a mark time code with a PositionType, both fixed at construction. The
 * sync-replay removal path sends a default TimeCode with PositionType.None.
 */
using GalaSoft.MvvmLight.Messaging;
using Lib.Common.Time;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// User mark the player
    /// </summary>
    public class MarkMessage : MessageBase
    {
        public MarkMessage(TimeCode timeCode, PositionType positionType)
        {
            MarkTimeCode = timeCode;
            PositionType = positionType;
        }

        public TimeCode MarkTimeCode { get; private set; }

        public PositionType PositionType { get; private set; }
    }
}
