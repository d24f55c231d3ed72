namespace MultiCameraReview.DataModel.Message
{
    /// <summary>
    /// One dragged recorder channel of a server.
    /// </summary>
    public class DragChannelInfo
    {
        public int ServerId { get; set; }

        public int ChannelId { get; set; }

        public string ServerIp { get; set; }

        public string ServerName { get; set; }

        public string Name { get; set; }

        public string TrainId { get; set; }

        public string FieldId { get; set; }

        public string SlsmSpeed { get; set; }

        public bool Disconnected { get; set; }
    }
}
