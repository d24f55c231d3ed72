/*
 * Describes one server: version, addresses, identity, video and audio formats, capacity, channel
 * list and recorder and player counts, all set once in the constructor behind private setters. The
 * one behavior, GetValidFtpIP, chooses between the two FTP addresses by the UserDataIP flag. The
 * channel list is stored as the caller's SyncList reference.
 */
using Lib.Base;
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface
{
    public class ServerInfo
    {
        /// <summary>
        /// Parameters arrive in a different order from the property declarations, and a few are
        /// renamed in passing, such as lanIp to LanIP and audioModel to AudioModel.
        /// </summary>
        public ServerInfo(string mulVersion, string lanIp,uint serverId, string serverName, ServerType serverType,VideoStandard videoStandard,AspectRatio aspectRatio,VideoFormat videoFormat,bool audioStandard,
             AudioFormat audioFormat,CodecType codecType,string ftpIp1,string ftpIp2,bool userDataIp,uint capacityInField,byte capacityInPercentage,SyncList<ChannelInfo> channelIdNameList ,bool isFreeToConnect,int recorderCount,int playerCount,int netNo,bool isSdtiConnected,AudioMode audioModel)
        {
            MulVersion = mulVersion;
            LanIP = lanIp;
            ServerId = serverId;
            ServerName = serverName;
            ServerType = serverType;
            VideoStandard = videoStandard;
            AspectRatio = aspectRatio;
            VideoFormat = videoFormat;
            AudioStandard = audioStandard;
            AudioFormat = audioFormat;
            CodecType = codecType;
            FtpIP1 = ftpIp1;
            FtpIP2 = ftpIp2;
            UserDataIP = userDataIp;
            CapacityInField = capacityInField;
            CapacityInPercentage = capacityInPercentage;
            ChannelIdNameList = channelIdNameList;
            IsFreeToConnect = isFreeToConnect;
            RecorderCount = recorderCount;
            PlayerCount = playerCount;
            NetNo = netNo;
            IsSdtiConnected = isSdtiConnected;
            AudioModel = audioModel;
        }

        public int RecorderCount { get; private set; }
        public int PlayerCount { get; private set; }
        public string MulVersion { get; private set; }
        public string LanIP { get; private set; }
        public uint ServerId { get; private set; }
        public string ServerName { get; private set; }
        public bool IsFreeToConnect { get; private set; }
        public ServerType ServerType { get; private set; }
        public VideoStandard VideoStandard { get; private set; }
        public AspectRatio AspectRatio { get; private set; }
        public VideoFormat VideoFormat { get; private set; }
        public bool AudioStandard { get; private set; }
        public AudioFormat AudioFormat { get; private set; }
        public CodecType CodecType { get; private set; }
        public string FtpIP1 { get; private set; }
        public string FtpIP2 { get; private set; }
        public bool UserDataIP { get; private set; } // false: FtpIP1  |  true : FtpIP2
        public uint CapacityInField { get; private set; }
        public byte CapacityInPercentage { get; private set; }
        /// <summary>
        /// Holds the SyncList passed to the constructor, so changes to that list elsewhere show
        /// here.
        /// </summary>
        public SyncList<ChannelInfo> ChannelIdNameList { get; private set; }
        public int NetNo { get; private set; }
        public bool IsSdtiConnected { get; private set; }
        public AudioMode AudioModel { get; private set; }
        /// <summary>
        /// Picks by flag alone: UserDataIP true returns FtpIP2, false returns FtpIP1, without
        /// checking whether the chosen string is empty.
        /// </summary>
        public string GetValidFtpIP()
        {
            return UserDataIP ? FtpIP2 : FtpIP1;
        }

    }

}
