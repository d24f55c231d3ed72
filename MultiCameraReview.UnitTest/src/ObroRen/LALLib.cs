/*
 * Declares the enums and the sequentially laid out LAL_SERVERINFO struct used to marshal a server
 * description across the native boundary. The enum members carry fixed numbers because each enum
 * field travels inside the struct as a plain 32-bit integer. Those numbers must match the native
 * constants one for one, so reordering or renumbering members changes what the native data means.
 * The field order, types and sizes of the struct define the byte layout that is read from native
 * memory.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroRen
{
    public enum LAL_VIDEOSTANDARD
    {
        LAL_VIDEOSTANDARD_PAL = 1,
        LAL_VIDEOSTANDARD_NTSC = 2,
        LAL_VIDEOSTANDARD_NTSC_J = 3
    }

    public enum LAL_BOARD
    {
        /// <summary>
        /// Only this enum and LAL_GBEIP_AVAILABILITY define a member for 0. In a zero-filled
        /// LAL_SERVERINFO, the other enum fields hold 0, which names no member.
        /// </summary>
        LAL_BOARD_None = 0,
        LAL_BOARD_H3XP = 1,
        LAL_BOARD_TGE = 2
    }

    public enum LAL_SERVERTYPE
    {
        LAL_SERVERTYPE_XT_6U = 1,
        LAL_SERVERTYPE_XFILE = 2,
        LAL_SERVERTYPE_XT_4U_MAXS = 3,
        LAL_SERVERTYPE_XL2_6U = 4,
        LAL_SERVERTYPE_XS_5U = 5,
        LAL_SERVERTYPE_XT2_PLUS_6U = 6,
        LAL_SERVERTYPE_XT_NANO_4U = 7,
        LAL_SERVERTYPE_NEXT_4U = 8,
        LAL_SERVERTYPE_XT3_6U = 9,
        LAL_SERVERTYPE_XT3_4U = 10,
        LAL_SERVERTYPE_XS_6U = 11,
        LAL_SERVERTYPE_XS_NANO_4U = 12,
        LAL_SERVERTYPE_XS_4U = 13,
        LAL_SERVERTYPE_XS_36U = 14,
        LAL_SERVERTYPE_XS_34U = 15,
        LAL_SERVERTYPE_XT_4K = 16,
        LAL_SERVERTYPE_XS_4K = 17,
    }

    public enum LAL_RESOLUTION
    {
        LAL_RESOLUTION_SD = 1,
        LAL_RESOLUTION_HD720P = 2,
        LAL_RESOLUTION_HD1080I = 3,
        LAL_RESOLUTION_HD1080P = 4
    }

    public enum LAL_ASPECTRATIO
    {
        LAL_ASPECTRATIO_LETTERBOX_4To3 = 1,
        LAL_ASPECTRATIO_16To9 = 2,
        LAL_ASPECTRATIO_CROPBITS_4To3 = 3
    }

    public enum LAL_CFGMODE
    {
        LAL_CFG_MODE_MULTICAM_LSM = 0,
        LAL_CFG_MODE_XSENSE = 1,
        LAL_CFG_MODE_LSM_REPLAY_ONLY = 2,
        LAL_CFG_MODE_SPORT_LIGHT = 3,
        LAL_CFG_MODE_SERVER = 4,
        LAL_CFG_MODE_SPOTBOX = 5,
        LAL_CFG_MODE_VIDEO_DELAY = 6,
        LAL_CFG_MODE_2CH_VTR = 7,
        LAL_CFG_MODE_NEXT = 8
        
    }

    public enum LAL_AUDIOMODE
    {
        LAL_AUDIOMODE_Mono = 1,
        LAL_AUDIOMODE_Stereo = 2,
        LAL_AUDIOMODE_Dual_stereo = 4,
        LAL_AUDIOMODE_Eight_mono = 8,
        LAL_AUDIOMODE_Sixteen_mono = 16,
    }

    public enum LAL_GBEIP_AVAILABILITY
    {
        GBEIP1_AVAILABLE = 0,
        GBEIP2_AVAILABLE = 1,
        ALLGBEIP_DISCONNECT = 2,
    }

    /// <summary>
    /// With Pack = 4, every field is either a byte array whose length is a multiple of 4 or a
    /// four-byte value, so no padding is inserted. The arrays take 32 + 3 × 4 = 44 bytes, the six
    /// UInt32/Int32 fields 24 bytes and the eight int-sized enums 32 bytes, giving 100 bytes in
    /// all.
    /// </summary>
    [StructLayout( LayoutKind.Sequential, Pack = 4)]
    public struct LAL_SERVERINFO
    {
        /// <summary>
        /// ByValArray with SizeConst embeds the array inline as a fixed block of 32 bytes rather
        /// than as a pointer to separate memory.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValArray, ArraySubType = (UnmanagedType)80, SizeConst = 32)]
        public byte[] pName_c;

        /// <summary>
        /// Each of the three address fields is an inline block of exactly four bytes, so they sit
        /// back to back after the 32-byte name.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValArray, ArraySubType = (UnmanagedType)80, SizeConst = 4)]
        public byte[] pIpAddress_MTPC;

        [MarshalAs( UnmanagedType.ByValArray, ArraySubType = (UnmanagedType)80, SizeConst = 4)]
        public byte[] pIpAddress_GBE1;

        [MarshalAs( UnmanagedType.ByValArray, ArraySubType = (UnmanagedType)80, SizeConst = 4)]
        public byte[] pIpAddress_GBE2;
        
        public UInt32 MulticamVersion_U32;
        public UInt32 SerialNumber_U32;

        public UInt32 dwRemoteNumber;
        /// <summary>
        /// Declared as Int32 rather than bool, so these flags occupy exactly four bytes each in the
        /// layout.
        /// </summary>
        public Int32 bHaveLowRes;
        public Int32 bSDTIConnected;
        public UInt32 netNumber;
        public LAL_BOARD boards;
        public LAL_VIDEOSTANDARD videoStandard;
        public LAL_SERVERTYPE serverType;
        public LAL_RESOLUTION resolution;
        public LAL_ASPECTRATIO aspectRatio;
        public LAL_CFGMODE configMode;
        public LAL_AUDIOMODE audioMode;
        public LAL_GBEIP_AVAILABILITY gbeIpAvailability;
    }
}
