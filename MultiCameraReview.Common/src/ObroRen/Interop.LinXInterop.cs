/*
 * Mirrors native structures, enumerations and a callback signature so that values can be marshaled
 * between managed and native code. Each struct uses sequential layout with a fixed Pack, and
 * arrays are copied inline by value, so field order, array lengths and packing together set every
 * byte offset the native side sees. Enumerations are int-backed and travel as four-byte values
 * inside the structs. The delegate receives an LAL_EVENT code plus one int. No member holds state;
 * all behaviour comes from how the marshaler reads these attributes.
 */
namespace ObroRen
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Three four-byte unsigned fields with no padding, 12 bytes in all. TypeIdentifier, used on
	/// every type here, lets the runtime treat a type as equivalent to any other type carrying the
	/// same scope GUID and name.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_IDLSM")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_IDLSM
	{
		/// DWORD->unsigned int
		public uint dwNumLsm;

		/// DWORD->unsigned int
		public uint dwCamera;

		/// DWORD->unsigned int
		public uint dwNumMachine;
	}

	/// <summary>
	/// Nests LAL_SERVERINFO inline by value, so the four flags begin after that struct's full
	/// padded size. Each flag is a four-byte int in which zero means false and any other value
	/// means true, matching the native BOOL convention rather than a one-byte C# bool.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_INITIALIZE_PARAM")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_INITIALIZE_PARAM
	{
		/// LAL_SERVERINFO->_LAL_SERVERINFO
		public LAL_SERVERINFO serverInfo;

		/// BOOL->int
		public int bOpenDatabaseConnection;

		/// BOOL->int
		public int bOpenManagementConnection;

		/// BOOL->int
		public int bOpenChannelControlConnection;

		/// BOOL->int
		public int bSyncPlaylist;
	}

	/// <summary>
	/// Pack = 1 places the five 13-byte arrays at offsets 0, 13, 26, 39 and 52, for 65 bytes with
	/// no padding and an alignment of one when nested. When sent to native code, each array must
	/// hold exactly 13 bytes or marshaling throws. No text conversion happens, so callers decode
	/// the bytes themselves.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_KEYWORD_ARRAY")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public struct LAL_KEYWORD_ARRAY
	{
		/// unsigned char KEYWORD0[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] KEYWORD0;

		/// unsigned char KEYWORD1[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] KEYWORD1;

		/// unsigned char KEYWORD2[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] KEYWORD2;

		/// unsigned char KEYWORD3[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] KEYWORD3;

		/// unsigned char KEYWORD4[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] KEYWORD4;
	}

	/// <summary>
	/// Holds 128 signed bytes rather than a string, so the marshaler copies raw bytes with no ANSI
	/// conversion or terminator handling. Any terminator inside the buffer is for the caller to
	/// write and to look for.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_PARAMETER_KEYWORD_FILENAME")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public struct LAL_PARAMETER_KEYWORD_FILENAME
	{
		/// char[128]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 128)]
		public sbyte[] fileName;
	}

	/// <summary>
	/// With Pack = 4, the three byte arrays fill offsets 0 to 45, size lands on 46 and lsmPos on
	/// 48, and isTimeLine is pushed to 52 after three padding bytes. durationWithEffect and
	/// statusXfile follow at 56 and 60, and regenMode takes the single byte at 64. creationTime and
	/// refTimeCode start at 68 and 88, and variableID at 108, for 144 bytes in all. Resizing or
	/// reordering any field shifts everything after it.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_PLAYLIST_METADATA")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_PLAYLIST_METADATA
	{
		/// unsigned char LSMID[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] LSMID;

		/// unsigned char playlistUMID[8]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 8)]
		public byte[] playlistUMID;

		/// unsigned char name[25]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 25)]
		public byte[] name;

		/// unsigned short->unsigned __int16
		public ushort size;

		/// unsigned char->unsigned char
		public byte lsmPos;

		/// BOOL->int
		public int isTimeLine;

		/// DWORD->unsigned int
		public uint durationWithEffect;

		/// DWORD->unsigned int
		public uint statusXfile;

		/// LAL_REGENMODE->ObroRen._LAL_REGENMODE
		public LAL_REGENMODE regenMode;

		/// LAL_TIMECODE->_LAL_TIMECODE
		public LAL_TIMECODE creationTime;

		/// LAL_TIMECODE->_LAL_TIMECODE
		public LAL_TIMECODE refTimeCode;

		/// LAL_VARID->ObroRen._LAL_VARID
		public LAL_VARID variableID;
	}

	/// <summary>
	/// The marshaler copies only the address in tagElementArray, not what it points to, so reading
	/// numberOfTags elements from it is up to the caller. playlistLSMID ends at offset 17, so the
	/// pointer sits at 20. The struct is 24 bytes in a 32-bit process and 28 in a 64-bit one,
	/// because Pack = 4 caps the pointer's alignment at four.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_PLAYLIST_TAG")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_PLAYLIST_TAG
	{
		/// DWORD->unsigned int
		public uint numberOfTags;

		/// unsigned char playlistLSMID[13]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 13)]
		public byte[] playlistLSMID;

		/// LAL_TAGELEMENT*
		public System.IntPtr tagElementArray;
	}

	/// <summary>
	/// recorderIndex is followed by three padding bytes, so serverSerialNumber_U32 starts at 4, and
	/// name covers 8 to 32. status is aligned to 36, fieldIn_U32 and lastField_U32 sit at 40 and
	/// 44, and the final byte at 48 is padded out to a 52-byte struct.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_RECORDER_INFO")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_RECORDER_INFO
	{
		/// unsigned char->unsigned char
		public byte recorderIndex;

		/// DWORD->unsigned int
		public uint serverSerialNumber_U32;

		/// unsigned char name[25]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 25)]
		public byte[] name;

		/// LAL_RECORDER_STATUS->ObroRen._LAL_RECORDER_STATUS
		public LAL_RECORDER_STATUS status;

		/// DWORD->unsigned int
		public uint fieldIn_U32;

		/// DWORD->unsigned int
		public uint lastField_U32;

		/// unsigned char->unsigned char
		public byte remainingCapacityPercentage_U8;
	}

	/// <summary>
	/// A one-byte struct with Pack = 1, so inside LAL_PLAYLIST_METADATA it takes one byte and adds
	/// no alignment of its own. The padding after it comes from the alignment of the next field.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_REGENMODE")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public struct LAL_REGENMODE
	{
		/// BYTE->unsigned char
		public byte hasActived;
	}

	/// <summary>
	/// Four consecutive four-byte fields, 16 bytes with no padding. remoteFXMode travels as the int
	/// value of LAL_REMOTE_FXMODE, so a native value with no named member still converts, to an
	/// unnamed enum value, instead of failing.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_REMOTE_CONFIG")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_REMOTE_CONFIG
	{
		/// BOOL->int
		public int bRemoteProtocol;

		/// DWORD->unsigned int
		public uint dwRemoteNumber;

		/// DWORD->unsigned int
		public uint dwUserCtrlPlay;

		/// LAL_REMOTE_FXMODE->ObroRen._LAL_REMOTE_FXMODE
		public LAL_REMOTE_FXMODE remoteFXMode;
	}

	/// <summary>
	/// The name and the three four-byte arrays occupy offsets 0 to 43, so the six 32-bit fields
	/// that follow start at 44 with no padding. CharSet.Ansi applies only to string and char
	/// fields, so it changes nothing here, and pName_c has to be decoded from bytes by the caller.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVERINFO")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_SERVERINFO
	{
		/// unsigned char pName_c[32]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 32)]
		public byte[] pName_c;

		/// unsigned char pIpAddress_MTPC[4]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 4)]
		public byte[] pIpAddress_MTPC;

		/// unsigned char pIpAddress_GBE1[4]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 4)]
		public byte[] pIpAddress_GBE1;

		/// unsigned char pIpAddress_GBE2[4]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 4)]
		public byte[] pIpAddress_GBE2;

		/// DWORD->unsigned int
		public uint MulticamVersion_U32;

		/// DWORD->unsigned int
		public uint SerialNumber_U32;

		/// DWORD->unsigned int
		public uint dwRemoteNumber;

		/// BOOL->int
		public int bHaveLowRes;

		/// BOOL->int
		public int bSDTIConnected;

		/// DWORD->unsigned int
		public uint netNumber;

		/// <summary>
		/// Embedded inline by value, so its size and alignment set the offsets of videoStandard and
		/// of every enum field after it.
		/// </summary>
		public LAL_BOARD boards;

		/// ObroRen.LAL_VIDEOSTANDARD->ObroRen.LAL_VIDEOSTANDARD
		public LAL_VIDEOSTANDARD videoStandard;

		/// ObroRen.LAL_SERVERTYPE->ObroRen.LAL_SERVERTYPE
		public LAL_SERVERTYPE serverType;

		/// ObroRen.LAL_RESOLUTION->ObroRen.LAL_RESOLUTION
		public LAL_RESOLUTION resolution;

		/// ObroRen.LAL_ASPECTRATIO->ObroRen.LAL_ASPECTRATIO
		public LAL_ASPECTRATIO aspectRatio;

		/// ObroRen.LAL_CFGMODE->ObroRen.LAL_CFGMODE
		public LAL_CFGMODE configMode;

		/// ObroRen.LAL_AUDIOMODE->ObroRen.LAL_AUDIOMODE
		public LAL_AUDIOMODE audioMode;

		/// ObroRen.LAL_GBEIP_AVAILABILITY->ObroRen.LAL_GBEIP_AVAILABILITY
		public LAL_GBEIP_AVAILABILITY gbeIpAvailability;
	}

	/// <summary>
	/// The marshaler copies all 255 LAL_SERVERINFO entries inline every time, whatever
	/// dwDiscoveryNum holds, which makes this struct large. A managed array sent to native code
	/// must have exactly 255 elements. Nothing in the layout ties dwDiscoveryNum to how many
	/// entries are meaningful.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVERINFO_LIST")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_SERVERINFO_LIST
	{
		/// unsigned int
		public uint dwDiscoveryNum;

		/// LAL_SERVERINFO[255]
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
		public LAL_SERVERINFO[] serverInfoArray;
	}

	/// <summary>
	/// Two four-byte fields, 8 bytes in all. bSDTIConnected follows the BOOL rule of zero for false
	/// and any other value for true.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVERPARAM")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_SERVERPARAM
	{
		/// DWORD->unsigned int
		public uint netNumber;

		/// BOOL->int
		public int bSDTIConnected;
	}

	/// <summary>
	/// Each LAL_SERVER_CONFIG_DETAIL is 52 bytes, so configDetail spans 20 × 52 = 1040 bytes after
	/// the two counters, for 1048 in total. All 20 slots are marshaled regardless of dwConfigNum,
	/// and a dwConfigNum above 20 has no slots to describe the extra entries.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVER_CONFIG")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_SERVER_CONFIG
	{
		/// DWORD->unsigned int
		public uint dwCurrentConfig;

		/// DWORD->unsigned int
		public uint dwConfigNum;

		/// LAL_SERVER_CONFIG_DETAIL[20]
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public LAL_SERVER_CONFIG_DETAIL[] configDetail;
	}

	/// <summary>
	/// configID sits at 0 and name at 1 to 32, which puts the next three bytes at 33, 34 and 35 and
	/// leaves bitrate aligned at 36 with no padding. The eleven trailing bytes run from 40 to 50,
	/// and the struct is padded to 52 so that arrays of it keep bitrate aligned.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVER_CONFIG_DETAIL")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_SERVER_CONFIG_DETAIL
	{
		/// unsigned char->unsigned char
		public byte configID;

		/// unsigned char name[32]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 32)]
		public byte[] name;

		/// unsigned char->unsigned char
		public byte video_reference_type;

		/// unsigned char->unsigned char
		public byte codec_subtype;

		/// unsigned char->unsigned char
		public byte codec_type;

		/// DWORD->unsigned int
		public uint bitrate;

		/// unsigned char->unsigned char
		public byte nbRec;

		/// unsigned char->unsigned char
		public byte nbPlay;

		/// unsigned char->unsigned char
		public byte NbMonosPerChannel;

		/// unsigned char->unsigned char
		public byte resolution;

		/// unsigned char->unsigned char
		public byte aspect_ration;

		/// unsigned char->unsigned char
		public byte video_standard;

		/// unsigned char->unsigned char
		public byte audio_format;

		/// unsigned char->unsigned char
		public byte nbaudio;

		/// unsigned char->unsigned char
		public byte audio_status;
	}

	/// <summary>
	/// The two enums take offsets 0 to 7. Day_U8 and Month_U8 sit at 8 and 9, Year_U16 at 10, and
	/// the four one-byte fields at 12 to 15 with Parity_U8 at 16. That is 17 bytes of data, padded
	/// to 20.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_TIMECODE")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_TIMECODE
	{
		/// LAL_TIMECODE_STANDARD->ObroRen._LAL_TIMECODE_STANDARD
		public LAL_TIMECODE_STANDARD TimecodeStandard_E;

		/// LAL_TIMECODE_TYPE->ObroRen._LAL_TIMECODE_TYPE
		public LAL_TIMECODE_TYPE TimecodeType_E;

		/// unsigned char->unsigned char
		public byte Day_U8;

		/// unsigned char->unsigned char
		public byte Month_U8;

		/// unsigned short->unsigned __int16
		public ushort Year_U16;

		/// unsigned char->unsigned char
		public byte Hour_U8;

		/// unsigned char->unsigned char
		public byte Minute_U8;

		/// unsigned char->unsigned char
		public byte Second_U8;

		/// unsigned char->unsigned char
		public byte Frame_U8;

		/// unsigned char->unsigned char
		public byte Parity_U8;
	}

	/// <summary>
	/// varID fills offsets 0 to 31 and size follows at 32, 36 bytes in all with no padding.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_VARID")]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct LAL_VARID
	{
		/// unsigned char varID[32]
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 32)]
		public byte[] varID;

		/// <summary>
		/// Sits beside the fixed buffer, but the marshaler does not use it to limit the copy: all
		/// 32 varID bytes always cross.
		/// </summary>
		public uint size;
	}

	/// <summary>
	/// Values run contiguously from 0 to 38 and arrive as the dwEvent argument of the delegate
	/// below. A native code outside that range still converts to an unnamed value, which a switch
	/// over these members reaches only through its default case.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_EVENT")]
	public enum LAL_EVENT
	{
		LAL_EVENT_DATABASE_SYNCFAILED = 0,
		LAL_EVENT_DATABASE_PLAYLISTRESYNC_FAILED = 1,
		LAL_EVENT_DATABASE_CLIPDB_READY = 2,
		LAL_EVENT_DATABASE_PLAYLISTDB_READY = 3,
		LAL_EVENT_DATABASE_GETCLIPDB = 4,
		LAL_EVENT_DATABASE_EVENT_CLIP_ADD = 5,
		LAL_EVENT_DATABASE_EVENT_CLIP_REMOVE = 6,
		LAL_EVENT_DATABASE_EVENT_CLIP_UPDATE = 7,
		LAL_EVENT_DATABASE_EVENT_CLIP_REMOVEALL = 8,
		LAL_EVENT_DATABASE_EVENT_PLAYLIST_CREATE = 9,
		LAL_EVENT_DATABASE_EVENT_PLAYLIST_ADD_ELEMENT = 10,
		LAL_EVENT_DATABASE_EVENT_PLAYLIST_EDIT_ELEMENT = 11,
		LAL_EVENT_DATABASE_EVENT_PLAYLIST_REMOVE_ELEMENT = 12,
		LAL_EVENT_DATABASE_EVENT_PLAYLIST_DELETE = 13,
		LAL_EVENT_DATABASE_EVENT_PLAYLIST_UPDATE_HEADER = 14,
		LAL_EVENT_DATABASE_GETPLAYLISTDB = 15,
		LAL_EVENT_DATABASE_GETMACHINEDB = 16,
		LAL_EVENT_MANAGEMENT_GETSERVERCONFIG = 17,
		LAL_EVENT_MANAGEMENT_SETSERVERCONFIG = 18,
		LAL_EVENT_MANAGEMENT_CREATECLIP = 19,
		LAL_EVENT_MANAGEMENT_STOPCLIPCREATION = 20,
		LAL_EVENT_MANAGEMENT_REMOVECLIP = 21,
		LAL_EVENT_MANAGEMENT_EDITCLIP = 22,
		LAL_EVENT_MANAGEMENT_PUSHCLIP = 23,
		LAL_EVENT_MANAGEMENT_CREATEPLAYLIST = 24,
		LAL_EVENT_MANAGEMENT_DELETEPLAYLIST = 25,
		LAL_EVENT_MANAGEMENT_EDITPLAYLISTHEADER = 26,
		LAL_EVENT_MANAGEMENT_PLAYLIST_ADDELEMENT = 27,
		LAL_EVENT_MANAGEMENT_PLAYLIST_DELETEELEMENT = 28,
		LAL_EVENT_MANAGEMENT_PLAYLIST_EDITELEMENT = 29,
		LAL_EVENT_MANAGEMENT_GETSERVERLTCINPUT = 30,
		LAL_EVENT_MANAGEMENT_GETPLAYLISTTAG = 31,
		LAL_EVENT_CONTROL_COMMAND = 32,
		LAL_EVENT_CHANNEL_STATUS = 33,
		LAL_EVENT_CHANNEL_PRELOADPLAYLIST = 34,
		LAL_EVENT_CHANNEL_USERCONFIGCHANGED = 35,
		LAL_EVENT_MACHINE_SDTICONNECTION = 36,
		LAL_EVENT_MACHINE_SDTIDISCONNECTION = 37,
		LAL_EVENT_RECORDER_STATUS = 38,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_FRAMERATE")]
	public enum LAL_FRAMERATE
	{
		/// <summary>
		/// Values 1, 2 and 4 are distinct bits, but the enum has no Flags attribute, so ToString on
		/// a combination such as 3 prints the number rather than member names.
		/// </summary>
		PAL = 1,
		NTSC = 2,
		NTSCDROP = 4,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_GBEIP_AVAILABILITY")]
	public enum LAL_GBEIP_AVAILABILITY
	{
		GBEIP1_AVAILABLE = 0,
		GBEIP2_AVAILABLE = 1,
		ALLGBEIP_DISCONNECT = 2,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_PRIMARYTC")]
	public enum LAL_PRIMARYTC
	{
		USERTC = 0,
		LTC = 1,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_RECORDER_STATUS")]
	public enum LAL_RECORDER_STATUS
	{
		/// <summary>
		/// Zero, so a zero-initialised LAL_RECORDER_INFO reports this status.
		/// </summary>
		REC_STS_IDLE = 0,
		REC_STS_RECORDING = 1,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_REMOTE_FXMODE")]
	public enum LAL_REMOTE_FXMODE
	{
		/// <summary>
		/// Members run 0 to 6 with no gaps, and default(LAL_REMOTE_CONFIG) carries this member
		/// because it is zero.
		/// </summary>
		LAL_PGM_CUT_MODE = 0,
		LAL_PGM_PRV_MODE = 1,
		LAL_PAINT_MODE = 2,
		LAL_TARGET_MODE = 3,
		LAL_SPLIT_MODE = 4,
		LAL_LOGO_MODE = 5,
		LAL_OFFSIDELINE_MODE = 6,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_RESOLUTION")]
	public enum LAL_RESOLUTION
	{
		LAL_RESOLUTION_SD = 1,
		LAL_RESOLUTION_HD720P = 2,
		LAL_RESOLUTION_HD1080I = 3,
		LAL_RESOLUTION_HD1080P = 4,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVERTYPE")]
	public enum LAL_SERVERTYPE
	{
		/// <summary>
		/// Numbering starts at 1, so a zero-initialised LAL_SERVERINFO has a serverType that
		/// matches no member. LAL_RESOLUTION and LAL_VIDEOSTANDARD also start at 1 and behave the
		/// same way.
		/// </summary>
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

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_SERVER_EVENT")]
	public enum LAL_SERVER_EVENT
	{
		LAL_enSERVER_EVENT_NewServer = 0,
		LAL_enSERVER_EVENT_RemoveServer = 1,
		LAL_enSERVER_EVENT_UpdateServer = 2,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_STILLMODE")]
	public enum LAL_STILLMODE
	{
		LAL_STILLMODE_NONE = 0,
		LAL_STILLMODE_STOPONLASTFRAME = 1,
		LAL_STILLMODE_STOPONFIRSTFRAME = 2,
		LAL_STILLMODE_TRANSITION = 3,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_TIMECODE_OPERATION")]
	public enum LAL_TIMECODE_OPERATION
	{
		LAL_TIMECODE_OPERATION_ADDFIELD = 0,
		LAL_TIMECODE_OPERATION_SUBFIELD = 1,
		LAL_TIMECODE_OPERATION_SUB = 2,
		LAL_TIMECODE_OPERATION_LOWER = 3,
		LAL_TIMECODE_OPERATION_EQUAL = 4,
		LAL_TIMECODE_OPERATION_GREATER = 5,
		LAL_TIMECODE_OPERATION_LOWEROREQUAL = 6,
		LAL_TIMECODE_OPERATION_GREATEROREQUAL = 7,
		LAL_TIMECODE_OPERATION_ADDFIELDNODROP = 8,
		LAL_TIMECODE_OPERATION_SUBFIELDNODROP = 9,
		LAL_TIMECODE_OPERATION_SUBNODROP = 10,
		LAL_TIMECODE_OPERATION_MAX = 11,
		/// <summary>
		/// Negative, so a check such as value &lt; LAL_TIMECODE_OPERATION_MAX also accepts this
		/// member, and a range check starting at zero rejects it.
		/// </summary>
		LAL_TIMECODE_OPERATION_ALIGNON32BITS = -1,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_TIMECODE_STANDARD")]
	public enum LAL_TIMECODE_STANDARD
	{
		LAL_TIMECODE_STANDARD_PAL = 0,
		LAL_TIMECODE_STANDARD_NTSC_NODROP = 1,
		LAL_TIMECODE_STANDARD_NTSC_DROP = 2,
		/// <summary>
		/// Stored in LAL_TIMECODE.TimecodeStandard_E as a four-byte int, so -1 reaches native code
		/// with every bit set.
		/// </summary>
		LAL_TIMECODE_STANDARD_NONE = -1,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_TIMECODE_TYPE")]
	public enum LAL_TIMECODE_TYPE
	{
		LAL_TIMECODE_TYPE_HANC_VITC = 0,
		LAL_TIMECODE_TYPE_HANC_LTC = 1,
		LAL_TIMECODE_TYPE_ANAL_LTC = 2,
		/// <summary>
		/// Like LAL_TIMECODE_STANDARD_NONE, this -1 travels inside LAL_TIMECODE as a four-byte int
		/// with all bits set.
		/// </summary>
		LAL_TIMECODE_TYPE_NONE = -1,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_TRAIN_STATUS")]
	public enum LAL_TRAIN_STATUS
	{
		/// <summary>
		/// No member has the value 2, so casting 2 gives an unnamed value and Enum.IsDefined
		/// returns false for it.
		/// </summary>
		Not_train = 0,
		Inactive_train = 1,
		Active_train = 3,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_USERTCTYPE")]
	public enum LAL_USERTCTYPE
	{
		HANC_Vitc = 0,
		HANC_Ltc = 1,
		ANAL_Ltc = 2,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_VIDEOCODEC")]
	public enum LAL_VIDEOCODEC
	{
		Jpeg_SD_1_band_HD_4_bands = 0,
		Jpeg_inverted_HD_1_band = 1,
		Mpeg2_progressive = 2,
		Mpeg2_interlaced = 3,
		Dnx = 4,
		ProRes = 5,
		DVCPRO100_progressive = 6,
		DVCPRO100_interlaced = 7,
		DVCPRO50 = 8,
		AVC100_progressive = 9,
		AVC100_interlaced = 10,
		AVC50_progressive = 11,
		AVC50_interlaced = 12,
		X_AVC100_field_progressive = 13,
		X_AVC100_frame_interlaced = 14,
		X_AVC50_field_progressive = 15,
		X_AVC50_frame_interlaced = 16,
		X_AVC300 = 17,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_VIDEOCOMPRESSIONINFO_INTRA")]
	public enum LAL_VIDEOCOMPRESSIONINFO_INTRA
	{
		/// <summary>
		/// Zero, so an unset or default value reads as COMPRESSIONINFO_None.
		/// </summary>
		COMPRESSIONINFO_None = 0,
		ProRes_SQ = 1,
		ProRes_HQ = 2,
		ProRes_LT = 3,
		DNxHD_8bit_Low = 4,
		DNxHD_8bit_High = 5,
		DNxHD_10bit = 6,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_VIDEOEFFECTTYPE")]
	public enum LAL_VIDEOEFFECTTYPE
	{
		LAL_VIDEOEFFECTTYPE_NONE = 0,
		LAL_VIDEOEFFECTTYPE_CUT = 1,
		LAL_VIDEOEFFECTTYPE_MIX = 2,
		LAL_VIDEOEFFECTTYPE_WIPE_CONFIG = 3,
		LAL_VIDEOEFFECTTYPE_FADETO_CONFIG = 4,
		LAL_VIDEOEFFECTTYPE_FADEFROM_CONFIG = 5,
		LAL_VIDEOEFFECTTYPE_FADETOFROM_CONFIG = 6,
		LAL_VIDEOEFFECTTYPE_WIPE_VL2R = 7,
		LAL_VIDEOEFFECTTYPE_WIPE_VR2L = 8,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_VIDEOFORMAT")]
	public enum LAL_VIDEOFORMAT
	{
		/// <summary>
		/// The values 8, 16 and 32 do not line up with LAL_RESOLUTION's 1 to 4, so converting
		/// between the two types needs an explicit mapping rather than a cast.
		/// </summary>
		Standard_Definition = 8,
		High_Definition_720 = 16,
		High_Definition_1080 = 32,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_VIDEOSTANDARD")]
	public enum LAL_VIDEOSTANDARD
	{
		LAL_VIDEOSTANDARD_PAL = 1,
		LAL_VIDEOSTANDARD_NTSC = 2,
		LAL_VIDEOSTANDARD_NTSC_J = 3,
	}

	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_enPluginType")]
	public enum LAL_enPluginType
	{
		LAL_Type_LinX_V1 = 1,
		LAL_Type_LinX_V2 = 2,
		LAL_Type_LinX_V3 = 3,
		LAL_Type_LinX_V4 = 4,
		LAL_Type_LinX_V5 = 5,
	}

	/// <summary>
	/// Both parameters are passed by value, so nothing the handler assigns to them reaches the
	/// caller, and the void return sends no result back. dwEvent arrives as the int value of an
	/// LAL_EVENT member.
	/// </summary>
	[TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen._INBS_LALComInterfaceEvents_LAL_ChanneEventCBEventHandler")]
	public delegate void _INBS_LALComInterfaceEvents_LAL_ChanneEventCBEventHandler([In] 
		LAL_EVENT dwEvent, 
		[In] 
		int pdbInfo);

}
