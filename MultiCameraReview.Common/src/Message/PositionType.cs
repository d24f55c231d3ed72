namespace MultiCameraReview.Common.Message
{
    using MultiCameraReview.Core.Attributes;

    /// <summary>
    /// Mark button click
    /// </summary>
    public enum PositionType
    {
        /// <summary>
        /// No point.
        /// </summary>
        [DurationPostionDesAttribute("")]
        None = 0,

        /// <summary>
        /// Create IN-POINT.
        /// </summary>
        [DurationPostionDesAttribute("IN:")]
        In,

        /// <summary>
        /// Create OUT-POINT
        /// </summary>
        [DurationPostionDesAttribute("OUT:")]
        Out
    }
}
