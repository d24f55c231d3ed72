namespace MultiCameraReview.Common
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The CameraInfo_S: one recorder channel of a server as a player camera. The four byte
    /// buffers are 32 bytes each (StructHelper.AllocMemory sizes them).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CameraInfo_S
    {
        #region Fields

        public int m_dwServerID;

        public int m_dwChannelID;

        public double m_dwFieldID;

        public uint m_dwBoard;

        public int m_dwSlsmSpeed;

        public int m_dwSeqNumber;

        public int m_dwTimecodeStandard;

        public int m_dwTimecodeType;

        public MCRTimeCode_S m_stTimeCode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szServerIP;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szServerName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szChannelName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_szTrainID;

        #endregion
    }//CAMERA_INFO_S
}
