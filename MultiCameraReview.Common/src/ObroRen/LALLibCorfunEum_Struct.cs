/*
 * Fixed-layout structures that the interop marshaler copies field by field, in declaration order,
 * with each field's alignment capped at the struct's Pack value. Byte arrays marked ByValArray are
 * stored inline as fixed-length blocks, while IntPtr fields carry only addresses. Structures nest
 * inside one another: the status info holds a command channel status, which holds a channel
 * detail, and the command event info embeds a command info. Most command and event records begin
 * with the same two fields, a 40-byte tag at offset 0 and a server ID at offset 40. CharSet.Ansi
 * changes nothing, because no field is a string or char.
 */
using System;
using System.Runtime.InteropServices;
using Lib.LinXApi;
using System.Windows;

namespace ObroRen
{
    /// <summary>
    /// Per-channel record with Pack 4. Byte arrays align to 1, so they pack with no gaps: index
    /// sits at offset 0, clipUMID at 1 to 8, clipLsmID at 9 to 21, playlistUMID at 22 to 29 and
    /// playlistLSMID at 30 to 42.
    /// </summary>
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CHANNEL_DETAIL")]
    [StructLayout(layoutKind: LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct LAL_CHANNEL_DETAIL
    {
        public byte index;
        /// <summary>
        /// The marshaler copies exactly SizeConst elements inline, so arrays placed here are
        /// expected to match that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipUMID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] clipLsmID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] playlistUMID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistLSMID;
        public LAL_TIMECODE TcTod;
        public LAL_TIMECODE TcUsr;
        /// <summary>
        /// Marshals as its underlying int, four bytes aligned to 4, so Mode_U8 after it begins on a
        /// 4-byte boundary.
        /// </summary>
        public LAL_CHANNEL_STATUS status;
        /// <summary>
        /// From here to the end, byte and ushort fields mix with uints and padding is inserted.
        /// Mode_U8 plus 3 pad bytes makes 4, then Field 8, SpeedNum 10, SpeedDen 12, ChannelLoop
        /// plus pad 16, Remaining 20, Position plus pad 24, InternalLoopId 28, InternalLoopRun plus
        /// pad 32, ElemId 36 and StillMode 37. Tail padding brings the block to 40 bytes.
        /// </summary>
        public byte Mode_U8;
        public uint Field_U32;
        public ushort SpeedNum_U16;
        public ushort SpeedDen_U16;
        public byte ChannelLoop_U8;
        public uint RemainingTime_U32;
        public ushort Position_U16;
        public uint InternalLoopId_U32;
        public ushort InternalLoopRun_U16;
        public uint ElemId_U32;
        public byte StillMode_U8;
    }




    /// <summary>
    /// Outer status wrapper: a server ID, then the nested channel status, then a fixed inline array
    /// of remote configurations.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CHANNEL_STATUS_INFO")]
    public struct LAL_CHANNEL_STATUS_INFO
    {
        public uint dwServerID;
        public LAL_COMMAND_CHANNEL_STATUS channelStatus;
        /// <summary>
        /// Six whole LAL_REMOTE_CONFIG values are laid inline one after another, not pointers to
        /// them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public LAL_REMOTE_CONFIG[] remoteConfig;
    }




    /// <summary>
    /// A single Int32, so the struct is four bytes and carries the flag as a full 32-bit integer.
    /// </summary>
    [StructLayout(layoutKind : LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CLIP_EDIT_BY_NETWORK")]
    public struct LAL_CLIP_EDIT_BY_NETWORK
    {
        public Int32 IsEditByNetwork;
    }



    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CLIP_METADATA")]
    [StructLayout(layoutKind : LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack = 8)]
    public struct LAL_CLIP_METADATA
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] umid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] umidSource;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] materialID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] LSMID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] name;
        /// <summary>
        /// The @ prefix lets the C# keyword in serve as a field name. It has no effect on the
        /// layout.
        /// </summary>
        public uint @in;
        public uint outOffset;
        public uint shortInOffset;
        public uint shortOutOffset;
        public uint netNumber;
        public uint compressionRate;
        /// <summary>
        /// Five consecutive bytes fill offsets 88 to 92, so three padding bytes follow and
        /// sequenceNumber lands at 96, with offsetTC at 100.
        /// </summary>
        public byte videoCodec_lowres;
        public byte isGrowing;
        public byte camera;
        public byte cameraPref;
        public byte superlsmChannel;
        public uint sequenceNumber;
        public int offsetTC;
        /// <summary>
        /// Offset 104 is already 8-aligned, so ltc_U64 needs no padding. usertc_U64 follows at 112
        /// and statusXfile at 120.
        /// </summary>
        public ulong ltc_U64;
        public ulong usertc_U64;
        public uint statusXfile;
        public LAL_KEYWORD_ARRAY keywordArray;
        public LAL_TIMECODE creationTime;
        public LAL_TIMECODE tcIn;
        public LAL_TIMECODE usertcIn;
        public LAL_VARID variableID;
        public LAL_TRAIN_STATUS trainStatus;
        public LAL_VIDEOCODEC videoCodec;
        public LAL_PRIMARYTC primaryTC;
        public LAL_USERTCTYPE userTC_Type;
        public LAL_CLIP_QUALITY quality;
        public LAL_VIDEOFORMAT videoFormat;
        public LAL_FRAMERATE frameRate;
        public LAL_ASPECTRATIO aspectRatio;
        public LAL_VIDEOCOMPRESSIONINFO_INTRA compressionInfo_Intra;
        public LAL_CLIP_TWINREC_MODE twinRecMode;
    }




    /// <summary>
    /// Pack 2 caps alignment at 2. playlistID fills 0 to 12, and one pad byte puts playlistLSMPos
    /// at 14 and playlistOperationIndex at 16. clipID fills 18 to 25 and clipLsmID 26 to 38, padded
    /// to a 40-byte total.
    /// </summary>
    [StructLayout(layoutKind : LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack = 2)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMANDINFO")]
    public struct LAL_COMMANDINFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
        public ushort playlistLSMPos;
        public ushort playlistOperationIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] clipLsmID;
    }




    /// <summary>
    /// Wraps only a channel detail, so its layout is exactly that of the nested struct, and the
    /// status info reaches the detail through it.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_CHANNEL_STATUS")]
    public struct LAL_COMMAND_CHANNEL_STATUS
    {
        public LAL_CHANNEL_DETAIL channelDetail;
    }




    /// <summary>
    /// Preload-by-clip command: tag at 0 to 39, server ID at 40, then the timecode, the clip
    /// identity as an 8-byte UMID plus an LAL_IDLSM value, and the remote number.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_CONTROL_PRELOAD_CLIP")]
    public struct LAL_COMMAND_CONTROL_PRELOAD_CLIP
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        public LAL_TIMECODE tcIn;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipUMID;
        public LAL_IDLSM clipLsmID;
        public uint dwRemoteNumber;
        /// <summary>
        /// A trailing byte, so the struct size is padded up to a multiple of its alignment of at
        /// most 4.
        /// </summary>
        public byte channelParam;
    }




    /// <summary>
    /// Preload-by-playlist variant: it carries a playlist position and an element index in place of
    /// the clip identity, with the remote number and channel parameter in the same trailing order.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_CONTROL_PRELOAD_PLAYLIST")]
    public struct LAL_COMMAND_CONTROL_PRELOAD_PLAYLIST
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        public LAL_TIMECODE tcIn;
        public uint playlistLSMPos;
        public uint dwIndex;
        public uint dwRemoteNumber;
        public byte channelParam;
    }




    /// <summary>
    /// The smallest command, holding only the shared header: 40 tag bytes and then the server ID at
    /// 40, 44 bytes in all.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_DATABASE")]
    public struct LAL_COMMAND_DATABASE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
    }




    /// <summary>
    /// Tag and server ID fill 0 to 43 and playlistID fills 44 to 56. Three tail bytes pad the total
    /// from 57 to 60.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST")]
    public struct LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
    }




    /// <summary>
    /// Event record. Tag 0 to 39, server ID 40, error code 44, and szErrorReason as an inline
    /// 260-byte block at 48 to 307, so serverLtcInput starts at 308.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_EVENT_INFO")]
    public struct LAL_COMMAND_EVENT_INFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        public uint dwCommandErrorCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public byte[] szErrorReason;
        public LAL_TIMECODE serverLtcInput;
        public LAL_SERVER_CONFIG sServerconfig;
        /// <summary>
        /// Embeds the Pack 2 command info, 40 bytes with alignment 2, inline rather than by
        /// reference.
        /// </summary>
        public LAL_COMMANDINFO cmdInfo;
        public LAL_PLAYLIST_TAG playlistTag;
    }




    /// <summary>
    /// Clip creation: tag, server ID at 40, 8-byte clipSourceID at 44 to 51, and
    /// bSpecifyDestination at 52 as a four-byte integer ahead of the destination LAL_IDLSM.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_CLIP_CREATE")]
    public struct LAL_COMMAND_MANAGEMENT_CLIP_CREATE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipSourceID;
        public int bSpecifyDestination;
        public LAL_IDLSM destinationLSMID;
        public LAL_TIMECODE tcIn;
        public uint dwIn;
        public uint dwOut;
        /// <summary>
        /// The 25-byte name is the final field, so the struct ends with padding up to its
        /// alignment.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] name;
    }




    /// <summary>
    /// Clip edit: the clip is chosen by its 8-byte ID, and the short in and out points, the archive
    /// status, the name and the keyword array are supplied alongside it.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_CLIP_EDIT")]
    public struct LAL_COMMAND_MANAGEMENT_CLIP_EDIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipID;
        public uint dwShortIn;
        public uint dwShortOut;
        public LAL_ARCHIVE_STATUS dwXfileStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] name;
        public LAL_KEYWORD_ARRAY keywordArray;
    }




    /// <summary>
    /// Tag, server ID and 8-byte clipID at 44 to 51, 52 bytes with no padding.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_CLIP_REMOVE")]
    public struct LAL_COMMAND_MANAGEMENT_CLIP_REMOVE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipID;
    }




    /// <summary>
    /// Identifies the clip the same way as the remove command and adds a destination out timecode
    /// after the ID.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_CLIP_STOPCREATION")]
    public struct LAL_COMMAND_MANAGEMENT_CLIP_STOPCREATION
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipID;
        public LAL_TIMECODE tcOutDestination;
    }




    /// <summary>
    /// Add-element command. Tag 0 to 39, server ID 40, playlistID 44 to 56, one pad byte so
    /// wPosition sits at 58, clipID 60 to 67 and clipLsmID 68 to 80. Three pad bytes follow, so
    /// clipNetNumber starts at 84.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_PLAYLIST_ADDELEMENT")]
    public struct LAL_COMMAND_MANAGEMENT_PLAYLIST_ADDELEMENT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
        public ushort wPosition;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] clipLsmID;
        public uint clipNetNumber;
        public LAL_TIMECODE tcIn;
        public uint dwIn;
        public uint dwShortIn;
        public uint dwShortOut;
        public uint dwOut;
        public ushort wSpeed;
        public LAL_VIDEOEFFECTTYPE videoFxType;
        public LAL_AUDIOEFFECTTYPE audioFxType;
        /// <summary>
        /// In this add struct videoFxDur is a ushort. The edit struct declares it as a uint, so the
        /// two layouts differ from here on.
        /// </summary>
        public ushort videoFxDur;
        public byte stillMode;
        public byte elementLoop;
        public ushort loopCount;
    }




    /// <summary>
    /// Playlist creation. Tag, server ID at 40, bSpecifyDestination at 44, dwDestinationLSMID at
    /// 48, name at 52 to 76 and playlistHeaderID at 77 to 89, padded to 92 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE")]
    public struct LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        public int bSpecifyDestination;
        public uint dwDestinationLSMID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistHeaderID;
    }




    /// <summary>
    /// Edit-element command. The same leading fields as the add struct, down to tcIn, give the same
    /// offsets. After that it adds an outOffset, uint effect durations, an LAL_STILLMODE value and
    /// a loopMode integer.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITELEMENT")]
    public struct LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITELEMENT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
        public ushort wPosition;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] clipID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] clipLsmID;
        public uint clipNetNumber;
        public LAL_TIMECODE tcIn;
        public uint dwIn;
        public uint outOffset;
        public ushort wSpeed;
        public LAL_VIDEOEFFECTTYPE videoFxType;
        public LAL_AUDIOEFFECTTYPE audioFxType;
        public uint videoFxDur;
        public uint audioFxDur;
        public LAL_STILLMODE stillMode;
        public int loopMode;
        public byte elementLoop;
        public ushort loopCount;
    }




    /// <summary>
    /// Header edit. playlistID fills 44 to 56 and newName 57 to 81, followed by the archive status.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITHEADER")]
    public struct LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITHEADER
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] newName;
        public LAL_ARCHIVE_STATUS dwXfileStatus;
    }




    /// <summary>
    /// playlistID fills 44 to 56, three pad bytes put playlistLSMPos at 60, and the total is 64.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVE")]
    public struct LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
        public uint playlistLSMPos;
    }




    /// <summary>
    /// Element range removal. playlistID fills 44 to 56, dwFirstIndex sits at 60 and dwLastIndex at
    /// 64, 68 bytes in all.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVEELEMENT")]
    public struct LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVEELEMENT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] playlistID;
        public uint dwFirstIndex;
        public uint dwLastIndex;
    }




    /// <summary>
    /// Database event. Tag, server ID, then five uint counts and indexes at 44 to 63 and three
    /// pointers from 64. The total is 76 bytes in a 32-bit process and 88 in a 64-bit one, because
    /// IntPtr follows the process bitness and Pack 4 keeps pointers 4-aligned.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_DATABASE_EVENT_INFO")]
    public struct LAL_DATABASE_EVENT_INFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] sztag;
        public uint dwServerID;
        public uint dwClipNum;
        public uint dwPlaylistNum;
        public uint dwPlaylistElementmodify_IndexBegin;
        public uint dwPlaylistElementmodify_IndexEnd;
        public uint dwMachineNumberInOneSDTI;
        /// <summary>
        /// Only the address is marshaled. The memory it points at is not copied into the struct and
        /// must be read separately.
        /// </summary>
        public System.IntPtr pClipInfo;
        public System.IntPtr pPlaylistInfo;
        public System.IntPtr pMachineInfo;
    }




    /// <summary>
    /// A playlist header copied inline, followed by a pointer to the element data, which is not
    /// copied.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_DATABASE_PLAYLISTINFO")]
    public struct LAL_DATABASE_PLAYLISTINFO
    {
        public LAL_PLAYLIST_METADATA playlistHeader;
        /// <summary>
        /// Pointer-sized, so the offset of anything after the header depends on the process
        /// bitness, 4 or 8 bytes.
        /// </summary>
        public System.IntPtr pPlaylistElement;
    }
}
