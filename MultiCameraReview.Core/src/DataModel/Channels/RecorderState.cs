namespace MultiCameraReview.DataModel.Channels
{
    /// <summary>
    /// State of one recorder of a server as the server reports it.
    /// </summary>
    public class RecorderState
    {
        public int RecorderIndex { get; set; }

        public int ServerSerialNumber { get; set; }

        public RecorderStatus Status { get; set; }

        public uint FieldIn { get; set; }

        public uint LastField { get; set; }

        public byte RemainingCapacityPercentage { get; set; }
    }
}
