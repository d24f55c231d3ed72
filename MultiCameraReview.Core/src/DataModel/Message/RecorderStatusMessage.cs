namespace MultiCameraReview.DataModel.Message
{
    /// <summary>
    /// A recorder of a server became usable (Status true) or not (false).
    /// </summary>
    public class RecorderStatusMessage
    {
        public int ServerId { get; set; }

        public int ChannelId { get; set; }

        public bool Status { get; set; }
    }
}
