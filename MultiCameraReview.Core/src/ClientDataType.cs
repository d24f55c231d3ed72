/*
 * Structs whose layout the interop marshaler copies to and from native memory for channel,
 * transfer, log and timecode messages. Every array field is marshaled inline at a fixed declared
 * length, so the managed arrays follow those counts. DT_CHANNEL_INFO nests DT_IPADDRESS and
 * DT_TIMECODE, and DT_CHANNELINFO_MESSAGE holds 42 channel records inline.
 */
using System.Runtime.InteropServices;

namespace MultiCameraReview.Core
{
    public struct DT_CHANNELINFO_MESSAGE
    {
        public uint channelNumber;
        /// <summary>
        /// Exactly 42 channel records are laid out inline, whatever channelNumber holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 42, ArraySubType = UnmanagedType.Struct)]
        public DT_CHANNEL_INFO[] channelInfo;

    }
    public struct DT_CHANNEL_INFO
    {
        public DT_IPADDRESS serverIP;
        public uint serverID;
        /// <summary>
        /// Names are fixed-width byte buffers, 50, 9 and 32 bytes long, not strings.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50, ArraySubType = UnmanagedType.I1)]
        public byte[] serverName;
        public uint channelIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9, ArraySubType = UnmanagedType.I1)]
        public byte[] channelUMID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
        public byte[] channelName;
        public DT_TIMECODE tc;

    }
    public struct DT_FTPINFO_MESSAGE
    {
        public DT_IPADDRESS serverIP;
        public uint serverID;
        public uint channelIndex;
        public uint downloadSpeed;
        public uint frameSize;
        public uint recvTime;
    }
    public struct DT_IPADDRESS
    {
        /// <summary>
        /// Four bytes, one per part of an IPv4 address.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I1)]
        public byte[] pIpAddress;
    }

    public struct DT_LOGINFO_MESSAGE
    {
        public DT_LOG_TYPE logType;
        /// <summary>
        /// ByValTStr reserves 1024 characters inline, including the terminating null, so at most
        /// 1023 characters of text come through.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string log;
    }

    public enum DT_LOG_TYPE
    {
        DT_LOG_TYPE_UNKOWN = 0,
        DT_LOG_TYPE_MAINAPP = 1,
        DT_LOG_TYPE_DATAACCESS = 2,
        DT_LOG_TYPE_LAL = 3,
        DT_LOG_TYPE_ACTIVEX = 4,
    }
    public struct DT_TIMECODE
    {
        public byte Day_U8;
        public byte Month_U8;
        public ushort Year_U16;
        public byte Hour_U8;
        public byte Minute_U8;
        public byte Second_U8;
        public byte Frame_U8;
        public byte Parity_U8;
    }


}
