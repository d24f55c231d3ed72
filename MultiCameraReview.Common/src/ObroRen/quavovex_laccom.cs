namespace ObroRen
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// CHANNELDETAIL
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CHANNELDETAIL")]
    public struct LAL_CHANNELDETAIL
    {
        /// <summary>
        /// Int value.
        /// </summary>
        public uint channelIndex;

        /// <summary>
        /// Text value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=25)]
        public byte[] channelName;

        /// <summary>
        /// Text value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public byte[] channelUMID;

        /// <summary>
        /// UINT value.
        /// </summary>
        public uint dwRecorderOutField;

        /// <summary>
        /// LAL_BOOL value.
        /// </summary>
        public byte superlsmChannel;

        /// <summary>
        /// UINT value.
        /// </summary>
        public uint sequenceNumber;

        /// <summary>
        /// LAL_PRIMARYTC value.
        /// </summary>
        public LAL_PRIMARYTC primaryTC;

        /// <summary>
        /// LAL_TIMECODE value.
        /// </summary>
        public LAL_TIMECODE lastLTC;

        /// <summary>
        /// LAL_TIMECODE value.
        /// </summary>
        public LAL_TIMECODE lastUserTC;

        /// <summary>
        /// LAL_CLIP_TWINREC_MODE value.
        /// </summary>
        public LAL_CLIP_TWINREC_MODE twinRecMode;
    }

    /// <summary>
    /// CHANNELINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CHANNELINFO")]
    public struct LAL_CHANNELINFO
    {
        /// <summary>
        /// UINT value.
        /// </summary>
        public uint dwRecorderNum;

        /// <summary>
        /// UINT value.
        /// </summary>
        public uint dwPlayerNum;

        /// <summary>
        /// UINT value.
        /// </summary>
        public uint dwMachine_NetNumber;
        /// <summary>
        /// With Pack=4, this byte sits at offset 12 after the three uints, and channelDetail starts
        /// at 16, leaving three padding bytes. Inside each LAL_CHANNELDETAIL, the 25-byte name and
        /// 8-byte UMID end at offset 37. That pads dwRecorderOutField to 40, puts superlsmChannel
        /// at 44, and leaves three bytes before sequenceNumber at 48. Changing a field type, an
        /// array length or the Pack value shifts every later offset. Both arrays here must hold
        /// exactly 12 entries when marshalled. TypeIdentifier makes these types equivalent to the
        /// library's types by GUID and name, so names, field order and types must stay as declared.
        /// </summary>
        public byte bSDTIConnected;

        /// <summary>
        /// LAL_CHANNELDETAIL[12] value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public LAL_CHANNELDETAIL[] channelDetail;

        /// <summary>
        /// LAL_REMOTE_CONFIG[12] value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public LAL_REMOTE_CONFIG[] remoteConfig;
    }

    // ============================================================
    // TypeIdentifier: "b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_ARCHIVE_STATUS"
    /// <summary>
    /// LAL_ARCHIVE_STATUS
    /// </summary>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_ARCHIVE_STATUS")]
    public enum LAL_ARCHIVE_STATUS
    {
        /// <summary>
        /// LAL_ARCHIVE_STATUS_Unchanged value.
        /// </summary>
        Unchanged = -1,
        /// <summary>
        /// Values are explicit and must keep the library's numbering. Nothing is 0, so
        /// default(LAL_ARCHIVE_STATUS) and unset fields read Nothing, not Unchanged (-1).
        /// </summary>
        Nothing = 0,
        ToArchive = 1,
        Archived = 2
    }

    // ============================================================
    // TypeIdentifier: "b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_ASPECTRATIO"
    /// <summary>
    /// LAL_ASPECTRATIO
    /// </summary>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_ASPECTRATIO")]
    public enum LAL_ASPECTRATIO
    {
        /// <summary>
        /// LAL_ASPECTRATIO_LETTERBOX_4To3 value.
        /// </summary>
        LAL_ASPECTRATIO_LETTERBOX_4To3 = 1,

        /// <summary>
        /// LAL_ASPECTRATIO_16To9 value.
        /// </summary>
        LAL_ASPECTRATIO_16To9 = 2,

        /// <summary>
        /// LAL_ASPECTRATIO_CROPBITS_4To3 value.
        /// </summary>
        LAL_ASPECTRATIO_CROPBITS_4To3 = 3
    }

    // ============================================================
    // TypeIdentifier: "b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_AUDIOEFFECTTYPE"
    /// <summary>
    /// LAL_AUDIOEFFECTTYPE
    /// </summary>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_AUDIOEFFECTTYPE")]
    public enum LAL_AUDIOEFFECTTYPE
    {
        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_NONE value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_NONE = 0,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_MICROMIX value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_MICROMIX = 1,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_HARDCUT value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_HARDCUT = 2,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_MIX value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_MIX = 3,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_CUT value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_CUT = 4,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_MIXAFTERBORNEOUT value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_MIXAFTERBORNEOUT = 5,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_FADETOMUTE value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_FADETOMUTE = 6,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_FADEFROMMUTE value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_FADEFROMMUTE = 7,

        /// <summary>
        /// LAL_AUDIOEFFECTTYPE_FADETOFROMMUTE value.
        /// </summary>
        LAL_AUDIOEFFECTTYPE_FADETOFROMMUTE = 8
    }

    // ============================================================
    // TypeIdentifier: "b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_AUDIOMODE"
    /// <summary>
    /// LAL_AUDIOMODE
    /// </summary>
    /// <remarks>
    /// LAL_AUDIOMODE : Audio modes
    /// </remarks>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_AUDIOMODE")]
    public enum LAL_AUDIOMODE
    {
        /// <summary>
        /// LAL_AUDIOMODE_Mono value.
        /// </summary>
        LAL_AUDIOMODE_Mono = 1,

        /// <summary>
        /// LAL_AUDIOMODE_Stereo value.
        /// </summary>
        LAL_AUDIOMODE_Stereo = 2,

        /// <summary>
        /// LAL_AUDIOMODE_Dual_stereo value.
        /// </summary>
        LAL_AUDIOMODE_Dual_stereo = 4,

        /// <summary>
        /// LAL_AUDIOMODE_Eight_mono value.
        /// </summary>
        LAL_AUDIOMODE_Eight_mono = 8,

        /// <summary>
        /// LAL_AUDIOMODE_Sixteen_mono value.
        /// </summary>
        LAL_AUDIOMODE_Sixteen_mono = 16
    }

    // ============================================================
    // TypeIdentifier: "b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_BOARD"
    /// <summary>
    /// LAL_BOARD
    /// </summary>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_BOARD")]
    public enum LAL_BOARD
    {
        /// <summary>
        /// LAL_BOARD_None value.
        /// </summary>
        LAL_BOARD_None = 0,

        /// <summary>
        /// LAL_BOARD_H3XP value.
        /// </summary>
        LAL_BOARD_H3XP = 1,

        /// <summary>
        /// LAL_BOARD_TGE value.
        /// </summary>
        LAL_BOARD_TGE = 2
    }

    // ============================================================
    // TypeIdentifier: "b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CFGMODE"
    /// <summary>
    /// LAL_CFGMODE
    /// </summary>
    /// <remarks>
    /// LAL_CFGMODE : Hardware configurations
    /// </remarks>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CFGMODE")]
    public enum LAL_CFGMODE
    {
        /// <summary>
        /// LAL_CFG_MODE_MULTICAM_LSM value.
        /// </summary>
        LAL_CFG_MODE_MULTICAM_LSM = 0,

        /// <summary>
        /// LAL_CFG_MODE_XSENSE value.
        /// </summary>
        LAL_CFG_MODE_XSENSE = 1,

        /// <summary>
        /// LAL_CFG_MODE_LSM_REPLAY_ONLY value.
        /// </summary>
        LAL_CFG_MODE_LSM_REPLAY_ONLY = 2,

        /// <summary>
        /// LAL_CFG_MODE_SPORT_LIGHT value.
        /// </summary>
        LAL_CFG_MODE_SPORT_LIGHT = 3,

        /// <summary>
        /// LAL_CFG_MODE_SERVER value.
        /// </summary>
        LAL_CFG_MODE_SERVER = 4,

        /// <summary>
        /// LAL_CFG_MODE_SPOTBOX value.
        /// </summary>
        LAL_CFG_MODE_SPOTBOX = 5,

        /// <summary>
        /// LAL_CFG_MODE_VIDEO_DELAY value.
        /// </summary>
        LAL_CFG_MODE_VIDEO_DELAY = 6,

        /// <summary>
        /// LAL_CFG_MODE_2CH_VTR value.
        /// </summary>
        LAL_CFG_MODE_2CH_VTR = 7,

        /// <summary>
        /// LAL_CFG_MODE_NEXT value.
        /// </summary>
        LAL_CFG_MODE_NEXT = 8
    }
}
