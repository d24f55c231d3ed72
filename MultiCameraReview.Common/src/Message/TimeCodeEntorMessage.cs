/*
 * MvvmLight message carrying one TimeCodeData value, a type nested in MTimeCode4Control and
 * brought into scope by the using static directive.
 */
using static Lib.Controls.MTimeCode4Control;
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Time Code Entor Message
    /// </summary>
    public class TimeCodeEntorMessage : MessageBase
    {
        public TimeCodeEntorMessage(TimeCodeData timeCode)
        {
            ControlTimeCode = timeCode;
        }

        public TimeCodeData ControlTimeCode { get; private set; }
    }
}
