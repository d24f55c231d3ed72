/*
 * MvvmLight message carrying a server's name and id, exposed as SeverName and ServerId and fixed
 * at construction.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class ServerDisConnectedMessage : MessageBase
    {
        public ServerDisConnectedMessage(string serverName,uint serverId)
        {
            SeverName = serverName;
            ServerId = serverId;
        }

        public string SeverName { get; private set; }

        public uint ServerId { get; private set; }
    }
}
