/*
 * Message carrying a time code both as a number and as text, plus GoToTimecode, which is false by
 * default. All three stay settable after construction.
 */
namespace MultiCameraReview.Common.Message
{
    public class TimeCodeChangedMessage
    {
        public ulong TimeCode { get; set; }

        public string TimeCodeString { get; set; }

        public bool GoToTimecode { get; set; }

        public TimeCodeChangedMessage(ulong timeCode, string timeCodeString, bool gotoTimecode = false)
        {
            TimeCode = timeCode;
            TimeCodeString = timeCodeString;
            GoToTimecode = gotoTimecode;
        }
    }
}
