namespace MultiCameraReview.DataModel.Monitoring
{
    /// <summary>
    /// Frames drawn in the last second and memory of the last frame of one recorder's player.
    /// </summary>
    public class RecorderInfoStatistics
    {
        public RecorderInfoStatistics(int serverId, int channelId, int frameCount, int memory, int handle)
        {
            ServerId = serverId;
            ChannelId = channelId;
            FrameCount = frameCount;
            Memory = memory;
            Handle = handle;
        }

        public int ServerId { get; private set; }

        public int ChannelId { get; private set; }

        public int FrameCount { get; private set; }

        public int Memory { get; private set; }

        public int Handle { get; private set; }
    }
}
