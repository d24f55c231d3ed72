namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Software Player Resolution Changed Message
    /// </summary>
    public class SWPResolutionChangedMessage
    {
        public string ResolutionType { get; set; }

        /// <summary>
        /// The resolution is passed as a string, so senders and receivers must agree on its exact
        /// text.
        /// </summary>
        public SWPResolutionChangedMessage(string resolutionType)
        {
            ResolutionType = resolutionType;
        }
    }
}
