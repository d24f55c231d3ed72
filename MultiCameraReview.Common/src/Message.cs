/*
 * Holds fixed-layout structs for exchange with native code, together with enums for grid layouts,
 * display language, channel type and connection mode. Each array field carries MarshalAs
 * ByValArray with a SizeConst, so when marshalled it is stored inline with exactly that many
 * elements. Managed arrays should be allocated at that length before a struct is marshalled to
 * native memory. The layout and language enums attach image names, grid parameters and culture
 * names through attributes, which can only be read back by reflection.
 */
namespace MultiCameraReview.Common
{
    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core;
    using MultiCameraReview.Core.MediaToolKit;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Key frame image information
    /// </summary>
    public struct KeyFrameInfo_S
    {
        public int m_dwPageNb;
        public int m_dwIndex;
        public int m_dwServerID;
        public int m_dwChannelID;
        public int m_dwKeyFrameSize;
        public MCRTimeCode_S m_stTimeCode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szServerName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szChannelName;

        /// <summary>
        /// KeyFrameInfo_S therefore marshals 51200 image bytes plus two 32-byte name fields inline,
        /// so every marshal of one moves all of that data.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51200)]
        public byte[] m_szkeyFrame;
    }//KEY_FRAME_IMAGE_INFO_S


    public struct LSMCreatedClipInfo_S
    {
        public int m_dwType;
        public int m_dwPageNb;
        public int m_dwIndex;
        public int m_dwFieldID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szServerIP;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szTrainID;

        public ulong m_ultimeStamp;
    }//LSMCreatedClipInfo_S

    public struct ServerEvent_S
    {
        public ObroRen.LAL_SERVER_EVENT emEvent;
        public ObroRen.LAL_SERVERINFO stServer;
    }//SERVER_EVENT_S

    /// <summary>
    /// MCR2004 slot information
    /// </summary>
    public struct stHandleMap_S
    {
        /// <summary>
        /// When marshalled, each of the three arrays holds 16 int elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] m_dwHandle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] m_dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] m_dwChannelID;
    }

    public struct LayoutPage_S
    {
        /// <summary>
        /// C# ulong is always 64 bits, so the matching native fields must be 64-bit for the
        /// following arrays to line up.
        /// </summary>
        public ulong pulLayoutNb;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public ulong[] pulPageRow;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public ulong[] pulPageCol;
    }


    /// <summary>
    /// Multi channel view type
    /// </summary>
    [Serializable]
    public enum LayoutConfigTypes
    {
        /// <summary>
        /// Values have no explicit numbers, so they run from 0 to 5 in declaration order, and
        /// reordering them changes what stored values map to. In every value here, the length of
        /// the ParamterAttribute array equals its fourth argument: LayOut8P1 has 1 and {0},
        /// LayOut8P2 has 2 and {0, 2}, and LayOut12P1 has 1 and {5}.
        /// </summary>
        [RefrenceImageAttribute("32_Layout_4x4.png")]
        [ParamterAttribute(4, 4, -1, -1, new int[] { })]
        LayOut4P4,

        [RefrenceImageAttribute("32_Layout_3x3.png")]
        [ParamterAttribute(3, 3, -1, -1, new int[] { })]
        LayOut3P3,

        [RefrenceImageAttribute("32_Layout_4x3.png")]
        [ParamterAttribute(4, 3, -1, -1, new int[] { })]
        LayOut4P3,

        [RefrenceImageAttribute("32_Layout_1+8.png")]
        [ParamterAttribute(4, 3, 8, 1, new int[] { 0 })]
        LayOut8P1,

        [RefrenceImageAttribute("32_Layout_8+2.png")]
        [ParamterAttribute(4, 4, 8, 2, new int[] { 0, 2 })]
        LayOut8P2,

        [RefrenceImageAttribute("32_Layout_12+1.png")]
        [ParamterAttribute(4, 4, 12, 1, new int[] { 5 })]
        LayOut12P1
    }

    /// <summary>
    /// Display language
    /// </summary>
    public enum LanguageType
    {
        [LocationAttribute("en-US")]
        English = 0,

        [LocationAttribute("zh-CN")]
        SimpeChinese = 1,

        [LocationAttribute("zh-TW")]
        TraditionalChinese = 2
    }

    /// <summary>
    /// Channel type
    /// </summary>
    public enum McrChannelType
    {
        None = 0,
        PGM = 1,
        PRV = 2
    }

    /// <summary>
    /// Server connection mode
    /// </summary>
    public enum ServerMode
    {
        OffLine = 0,
        OnLine = 1,
        /// <summary>
        /// None is -1, so default(ServerMode) is OffLine (0), not None.
        /// </summary>
        None = -1
    }
}
