/*
 * Holds a server ID and a channel ID that are set through the constructor. The parameterless
 * constructor leaves both at 0.
 */
namespace MultiCameraReview.Core.MediaToolKit.LayerManager
{
    /// <summary>
    /// 声道标识
    /// </summary>
    public class RecorderIdentity
    {
        public RecorderIdentity(int serverId, int channalId)
        {
            this.ServerId = serverId;
            this.ChannalId = channalId;
        }

        public RecorderIdentity()
        {
        }

        /// <summary>
        /// 服务器ID
        /// </summary>
        public int ServerId { get; private set; }
        /// <summary>
        /// 通道ID
        /// </summary>
        public int ChannalId { get; private set; }

    }
}
