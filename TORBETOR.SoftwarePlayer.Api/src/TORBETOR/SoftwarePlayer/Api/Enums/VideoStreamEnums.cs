/*
 * Defines the integer-backed enums for audio codec, field order, file format, player state,
 * resizing, operation results, timecode source and position, and aspect ratio, each marked for
 * data-contract serialization. Most of them list a first set of names and then extra names that
 * reuse the same numbers. Several names therefore share one value, and casting to or from int
 * lands on the same integer whichever name was written. Because the values collide, Enum.ToString
 * cannot tell which alias a value came from. A C# switch also cannot carry case labels for two
 * aliases of one value.
 */
using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    [DataContract]
    public enum AudioCodecEnum
    {
        [EnumMember] Pcm = 0,
        [EnumMember] Dolby_E = 1,
        [EnumMember] Mpeg = 2,
        [EnumMember] Aac = 3,
        [EnumMember] Mp3 = 4,
        [EnumMember] Wma = 5,
        /// <summary>
        /// Unkown and Unknown both equal 1000 and are the same value; MediaDescription.Reset uses
        /// Unkown as its default codec.
        /// </summary>
        [EnumMember] Unkown = 1000,
        // Names the callers use, with the values of the members above.
        [EnumMember] AUDIO_CODEC_FILE_UNCOMPRESSED = 0,
        [EnumMember] Unknown = 1000
    }

    /// <summary>
    /// VideoConfig sets Top as its default field type.
    /// </summary>
    [DataContract]
    public enum FieldType
    {
        [EnumMember] Top = 0,
        [EnumMember] Bottom = 1,
        [EnumMember] Both = 2,
        // Names the callers use, with the values of the members above.
        [EnumMember] TOP = 0,
        [EnumMember] BOT = 1,
        [EnumMember] BOTTOM = 1,
        [EnumMember] BOTH = 2
    }

    [DataContract]
    public enum FileFormatEnum
    {
        [EnumMember] TORBETOR_MXF_2MB_1 = 1,
        [EnumMember] MXF_OP1a_XDCAM = 2,
        [EnumMember] QuickTime_Movie = 3,
        [EnumMember] QuickTime_Reference = 4,
        [EnumMember] TORBETOR_MXF_2MB_2 = 5,
        [EnumMember] CleanEdit_REF = 6,
        [EnumMember] TORBETOR_MXF_8MB = 7,
        [EnumMember] TORBETOR_MXF_2MB_3 = 8,
        [EnumMember] MXFOPAtom_Avid = 9,
        [EnumMember] AVI = 10,
        [EnumMember] MXF_OP1A_SMPTE = 11,
        [EnumMember] DV_RAW = 12,
        [EnumMember] DV_DIF = 13,
        [EnumMember] MXF_P2 = 14,
        [EnumMember] MPEG_Program_Stream = 15,
        [EnumMember] MPEG_Transport_Stream = 16,
        [EnumMember] MPEG_Elementary_Streams = 17,
        [EnumMember] MP4 = 18,
        [EnumMember] WAVE = 50,
        /// <summary>
        /// RawPCM has no alias among the later names.
        /// </summary>
        [EnumMember] RawPCM=51,
        /// <summary>
        /// MediaDescription.Reset uses Unknown as its default; UNKNOWN and Not_specified below
        /// share this value 99.
        /// </summary>
        [EnumMember] Unknown = 99,
        [EnumMember] XT_Ftp = 100,
        [EnumMember] Transcoded = 200,
        [EnumMember] Windows_Media = 1000,
        [EnumMember] Picture_Media = 1001,
        [EnumMember] CG_Template = 1002,
        [EnumMember] KM_Media = 1003,
        [EnumMember] Mxf_OP1a_AS11_Ukdpp = 1004,
        [EnumMember] Mxf_OP1a_XAVC = 1005,
        [EnumMember] Mxf_OP1a_ARD_ZDF_HDF = 1006,
        [EnumMember] Mxf_OP1b = 1007,
        [EnumMember] Mxf_Opatom_CCTV=1008,
        [EnumMember] MPEG_DASH = 1009,
        // Names the callers use, with the values of the members above.
        [EnumMember] MXF_OP1a_2mb = 1,
        [EnumMember] MXF_OP1a_2mb_demo = 5,
        [EnumMember] MXF_OP1a_2mb_BAVD = 8,
        /// <summary>
        /// Unlike the other later names, MXF_OP1a_2mb_BAVD_demo and TORBETORClip_file take values
        /// 1010 and 1011, which no member above has.
        /// </summary>
        [EnumMember] MXF_OP1a_2mb_BAVD_demo = 1010,
        [EnumMember] TORBETORClip_file = 1011,
        [EnumMember] MOV_file = 3,
        [EnumMember] MOV_ref = 4,
        [EnumMember] CleanEdit_ref = 6,
        [EnumMember] AvidMxfOpAtom = 9,
        [EnumMember] MXF_OP1a = 11,
        [EnumMember] Dv_Raw = 12,
        [EnumMember] Dv_Dif = 13,
        [EnumMember] P2 = 14,
        [EnumMember] Mpeg2PS = 15,
        [EnumMember] Mpeg2TS = 16,
        [EnumMember] Mpeg2ES = 17,
        [EnumMember] Mp4 = 18,
        [EnumMember] Wave = 50,
        [EnumMember] UNKNOWN = 99,
        [EnumMember] Not_specified = 99,
        [EnumMember] XT_MEDIA = 100,
        [EnumMember] Transcoded_file = 200,
        [EnumMember] Win_Media_file = 1000,
        [EnumMember] Picture_file = 1001,
        [EnumMember] CG_file = 1002,
        [EnumMember] KM_file = 1003,
        [EnumMember] MxfAs11_UKDPP = 1004,
        [EnumMember] MXF_OP1a_XAVC = 1005,
        [EnumMember] MXF_OP1a_ARDZDFHDF = 1006,
        [EnumMember] MXF_OP1b = 1007,
        [EnumMember] MXF_Opatom_CCTV = 1008,
        [EnumMember] Dash = 1009
    }

    [DataContract]
    public enum PlayerStateEnum
    {
        [EnumMember] Stop = 0,
        [EnumMember] Play = 1,
        [EnumMember] FastForward = 2,
        [EnumMember] FastRewind = 3,
        [EnumMember] Step = 4,
        [EnumMember] PlayReverse = 5,
        /// <summary>
        /// Undefined is 6 and has no alias.
        /// </summary>
        [EnumMember] Undefined = 6,
        // Names the callers use, with the values of the members above.
        [EnumMember] PlayerStateEnum_STOP = 0,
        /// <summary>
        /// Pause equals Stop (0), so a paused state cannot be told apart from a stopped one by
        /// value.
        /// </summary>
        [EnumMember] Pause = 0,
        [EnumMember] Wind = 2,
        [EnumMember] Rewind = 3,
        /// <summary>
        /// Recording and StopRecording add values 7 and 8, which the first set of names does not
        /// have.
        /// </summary>
        [EnumMember] Recording = 7,
        [EnumMember] StopRecording = 8
    }

    [DataContract]
    public enum ResizingMode
    {
        [EnumMember] Undefined = 0,
        [EnumMember] Bicubic = 1,
        [EnumMember] Bilinear = 2,
        [EnumMember] FastBilinear = 3,
        [EnumMember] FastBicubic = 4,
        // Names the callers use, with the values of the members above.
        [EnumMember] NONE = 0,
        [EnumMember] BICUBIC = 1,
        [EnumMember] BILINEAR = 2,
        [EnumMember] FAST_BILINEAR = 3,
        [EnumMember] FAST_BICUBIC = 4
    }

    [DataContract]
    public enum ReturnValue
    {
        [EnumMember] Ok = 0,
        /// <summary>
        /// The error codes run consecutively, one apart, from NoMedia to FailToGrab.
        /// </summary>
        [EnumMember] NoMedia = 5943297,
        [EnumMember] FailedToOpen = 5943298,
        [EnumMember] InvalidTimecode = 5943299,
        [EnumMember] UnsupportedCodec = 5943300,
        [EnumMember] AccessMedia = 5943301,
        [EnumMember] InvalidMedia = 5943302,
        [EnumMember] NotAvailable = 5943303,
        [EnumMember] InvalidArgument = 5943304,
        [EnumMember] Exception = 5943305,
        [EnumMember] FailToGrab = 5943306,
        // Names the callers use, with the values of the members above.
        [EnumMember] None = 0,
        [EnumMember] RV_OK = 0,
        [EnumMember] Success = 0,
        [EnumMember] RETURNVALUE_OK = 0,
        /// <summary>
        /// RETURNVALUE_FILENOTFOUND equals FailedToOpen and RETURNVALUE_INVALIDPARAMETER equals
        /// InvalidArgument.
        /// </summary>
        [EnumMember] RETURNVALUE_FILENOTFOUND = 5943298,
        [EnumMember] RETURNVALUE_INVALIDPARAMETER = 5943304
    }

    [DataContract]
    public enum TimeCodeType
    {
        /// <summary>
        /// Values are listed from 2 down to 0, and none of them has an alias.
        /// </summary>
        [EnumMember] ANAL_LTC = 2,
        [EnumMember] HANC_LTC = 1,
        [EnumMember] HANC_VITC = 0
    }

    [DataContract]
    public enum TimecodePos
    {
        [EnumMember] Current = 0,
        [EnumMember] First = 1,
        [EnumMember] Last = 2,
        [EnumMember] Duration = 3,
        // Names the callers use, with the values of the members above.
        [EnumMember] TCPOS_CURRENT = 0,
        /// <summary>
        /// In and Out share their values with First and Last, and with TCPOS_FIRST and TCPOS_LAST.
        /// </summary>
        [EnumMember] In = 1,
        [EnumMember] TCPOS_FIRST = 1,
        [EnumMember] Out = 2,
        [EnumMember] TCPOS_LAST = 2,
        [EnumMember] TCPOS_DURATION = 3
    }

    [DataContract]
    public enum VideoAspectRatioEnum
    {
        /// <summary>
        /// MediaDescription.Reset uses Undefined as its default aspect ratio.
        /// </summary>
        [EnumMember] Undefined = 0,
        [EnumMember] SquarePixel = 1,
        [EnumMember] _4_3 = 2,
        [EnumMember] _16_9 = 3,
        // Names the callers use, with the values of the members above.
        [EnumMember] AspUnKnown = 0,
        [EnumMember] Asp11 = 1,
        [EnumMember] Square = 1,
        [EnumMember] Asp43 = 2,
        [EnumMember] Amer4TO3 = 2,
        [EnumMember] Asp169 = 3,
        [EnumMember] Amer16TO9 = 3,
        [EnumMember] VAR_16x9 = 3
    }
}
