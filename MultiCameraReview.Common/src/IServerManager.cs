namespace MultiCameraReview.Common
{
    /// <summary>
    /// Server manager (interface for Core-side business logic processing class)
    /// </summary>
    public interface IServerManager
    {
        /// <summary>
        /// Ids are uint here, the same type GetAttachedServerIDM returns.
        /// </summary>
        Server GetServerM(uint serverId);

        Server GetServerByIpM(string serverIp);

        uint GetAttachedServerIDM();
    }
}
