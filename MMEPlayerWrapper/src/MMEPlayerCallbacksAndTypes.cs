/*
 * Declares the callback delegate signatures, enums and structs shared between the player wrapper
 * and its native side. Each callback comes as a pair: a plain form and a WithPtr form that takes
 * an extra leading pointer. In all but one case the WithPtr form is marked Cdecl, so a function
 * pointer made from it uses that calling convention. The enums give numeric codes for player
 * states, VU meter flags, status masks, aspect ratios, timecode positions and kinds, and error
 * results. The structs hold broken-down timecodes, player status and overlay descriptions.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

/// <summary>
/// maxDbLevels is an unmanaged pointer, which carries no length of its own, so nbLevels is the only
/// count of how many values it holds.
/// </summary>
public delegate void FireVideoChangedCallBack(IntPtr pData,
    UInt16 width,
    UInt16 height,
    UInt32 yuvFormat,
    UInt32 aspectRatio,
    IntPtr maxDbLevels,
    Int32 nbLevels);

/// <summary>
/// Carries the same data as FireVideoChangedCallBack, but the levels come as a managed float array
/// whose Length takes the place of nbLevels.
/// </summary>
public delegate void FireVideoChangedCallBack2(IntPtr pData,
    UInt16 width,
    UInt16 height,
    UInt32 yuvFormat,
    UInt32 aspectRatio,
    float[] maxDbLevels);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireVideoChangedCallBackWithPtr(IntPtr pSource,
    IntPtr pData,
    UInt16 width,
    UInt16 height,
    UInt32 yuvFormat,
    UInt32 aspectRatio,
    IntPtr maxDbLevels,
    Int32 nbLevels);

/// <summary>
/// Unlike the other WithPtr delegates it has no UnmanagedFunctionPointer attribute, so if it is
/// marshaled it uses the platform default calling convention rather than Cdecl.
/// </summary>
public delegate void FireVideoChangedCallBackWithPtr2(IntPtr pSource,
    IntPtr pData,
    UInt16 width,
    UInt16 height,
    UInt32 yuvFormat,
    UInt32 aspectRatio,
    float[] maxDbLevels);

public delegate void FireStateChangedCallBack(UInt32 state);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireStateChangedCallBackWithPtr(IntPtr pSource, UInt32 state);

public delegate void FireClipOutChangedCallBack(UInt64 _tc);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireClipOutChangedCallBackWithPtr(IntPtr pSource, UInt64 tc);

public delegate void FireClipInChangedCallBack(UInt64 tc);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireClipInChangedCallBackWithPtr(IntPtr pSource, UInt64 tc);

/// <summary>
/// tcOutExcl is exclusive, so tcIn 100 with tcOutExcl 150 covers 50 positions, 100 through 149.
/// </summary>
public delegate void FireLimitsChangedCallBack(UInt64 tcIn, UInt64 tcOutExcl);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireLimitsChangedCallBackWithPtr(IntPtr pSource, UInt64 tcIn, UInt64 tcOutExcl);

/// <summary>
/// Same range as the limits callback, with tcOutExcl still exclusive, plus the isGrowing flag.
/// </summary>
public delegate void FireMediaLimitsChangedCallBack(UInt64 tcIn, UInt64 tcOutExcl, Boolean isGrowing);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireMediaLimitsChangedCallBackWithPtr(IntPtr pSource, UInt64 tcIn, UInt64 tcOutExcl, Boolean isGrowing);

/// <summary>
/// Reports one position in three forms: a 64-bit time-of-day value, a 64-bit user value and a
/// 32-bit legacy value.
/// </summary>
public delegate void FireTimeCodeChangedCallBack(UInt64 todTc, UInt64 usrTc, uint legacyTc);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireTimeCodeChangedCallBackWithPtr(IntPtr pSource, UInt64 todTc, UInt64 usrTc, uint legacyTc);

public delegate void FireMouseClickedCallBack(uint buttonMask, uint xPos, uint yPos);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireMouseClickedCallBackWithPtr(IntPtr _pSource, uint _buttonMask, uint _xPos, uint _yPos);

public delegate void FirePlaylistElementChangedCallBack(String currElemGuid, String nextElemGuid, String currMediaGuid);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FirePlaylistElementChangedCallBackWithPtr(IntPtr pSource, String currElemGuid, String nextElemGuid, String currMediaGuid);

public delegate void FireMouseMovedCallBack(uint xPos, uint yPos);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireMouseMovedCallBackWithPtr(IntPtr pSource, uint xPos, uint yPos);

public delegate void FireSnapShotDoneCallBack(UInt64 retVal);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireSnapShotDoneCallBackWithPtr(IntPtr pSource, UInt64 retVal);

/// <summary>
/// Carries no payload, so the call itself is the whole event.
/// </summary>
public delegate void FireCueChangedCallBack();
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FireCueChangedCallBackWithPtr(IntPtr pSource);

namespace MMEPlayerWrapper
{
    /// <summary>
    /// A numeric state such as the one passed to FireStateChangedCallBack can be cast to this enum,
    /// but only the values 0 to 5 have names.
    /// </summary>
    public enum PlayerState
    {
        STATE_STOP = 0x00,
        STATE_PLAY = 0x01,
        STATE_FASTFORWARD = 0x02,
        STATE_FASTREWIND = 0x03,
        STATE_STEP = 0x04,
        STATE_PLAYREVERSE = 0x05
    };

    /// <summary>
    /// Values are consecutive, not single bits, so OR-ing them does not combine flags; for example,
    /// FlagL | FlagR gives 3, which is FlagM.
    /// </summary>
    public enum AudioVuMeterFlag
    {
        FlagsDisabled = 0x00,
        FlagL = 0x01,
        FlagR = 0x02,
        FlagM = 0x03,
        FlagBlack = 0x04,
        FlagBlue = 0x05,
        FlagGrey = 0x06,
        FlagYellow = 0x07
    }


    /// <summary>
    /// Year is the only 16-bit field, and as a struct its fields use sequential layout by default
    /// in the order shown.
    /// </summary>
    [Serializable]
    public struct MMEPlayerTimeCode
    {
        public byte TimeCodeStandard;
        public byte TimeCodeType;
        public byte Day;
        public byte Month;
        public UInt16 Year;
        public byte Hour;
        public byte Minute;
        public byte Second;
        public byte Frame;
        public byte Parity;
    }

    /// <summary>
    /// Holds each media and clip timecode three times, in legacy, user and TOD form, next to the
    /// track position, player pointer and speed. TrackOutExcluded is exclusive in the same way as
    /// tcOutExcl.
    /// </summary>
    [Serializable]
    public struct MMEPlayerStatusStruct
    {
        public UInt64 PlayerState;
        public UInt64 MediaIn_Legacy;
        public UInt64 MediaOut_Legacy;
        public UInt64 MediaCurrent_Legacy;
        public UInt64 ClipIn_Legacy;
        public UInt64 ClipOut_Legacy;
        public UInt64 LSMOffsetTc;
        public UInt64 MediaIn_User;
        public UInt64 MediaOut_User;
        public UInt64 MediaCurrent_User;
        public UInt64 ClipIn_User;
        public UInt64 ClipOut_User;
        public UInt64 MediaIn_TOD;
        public UInt64 MediaOut_TOD;
        public UInt64 MediaCurrent_TOD;
        public UInt64 ClipIn_TOD;
        public UInt64 ClipOut_TOD;
        public UInt64 TrackCurrent;
        public UInt64 TrackIn;
        public UInt64 TrackOutExcluded;
        public IntPtr Player;
        public System.UInt64 Train_capacity;
        public double Speed;
    }

    /// <summary>
    /// The bits combine with |, so MASK_TC_USR | MASK_CLIP is 0x12. MASK_ALL_INFO is ~0, which is
    /// -1 with every bit set, so it includes every other mask.
    /// </summary>
    public enum PlayerStatusMask
    {
        /**< The Legacy TC type. */
        MASK_TC_LEGACY = 0x01,
        /**< The USR TC type. */
        MASK_TC_USR = 0x02,
        /**< The TOD TC type. */
        MASK_TC_TOD = 0x04,
        /**< Maks for all media TC. */
        MASK_MEDIA = 0x08,
        /**< Maks for all clip TC. */
        MASK_CLIP = 0x10,
        /**< Clip TC are within bounds */
        WITHIN_LIMITS = 0x20,
        /**< Mask for all info. */
        MASK_ALL_INFO = ~0x00
    }

    public enum VideoAspectRatioType
    {
        ASPECTRATIO_AUTO = 0x00,            /**< Automatic aspect ratio. */
        ASPECTRATIO_4_3 = 0x02,             /**< Standard (4:3) aspect ratio. */
        ASPECTRATIO_16_9 = 0x03             /**< Wide (16:9) aspect ratio. */
    }

    /// <summary>
    /// PullTranscoder.GetMediaInAndGrowingOut passes this to GetTimeCode as a uint, using TC_FIRST
    /// for the in point and TC_LAST for the out point.
    /// </summary>
    public enum TimecodePosition
    {
        TC_CURRENT = 0x00, /**< Get Current media time code. */
        TC_FIRST = 0x01, /**< Get First/In media time code. */
        TC_LAST = 0x02,  /**< Get Last/Out media time code. */
        TC_DURATION = 0x03, /**< Get the media duration timecode. */
        TC_FINAL_OUT = 0x04  /**< Get Final Out media time code. */
    }

    /// <summary>
    /// Also passed to GetTimeCode as a uint, where PullTranscoder uses TC_LEGACY to get the 32-bit
    /// legacy values.
    /// </summary>
    public enum TimecodeKind
    {
        TC_USR = 0x00,
        TC_TOD = 0x01,
        TC_LEGACY = 0x02,
        TC_OFFSET = 0x03,
    }

    /// <summary>
    /// Flat form of an overlay. The Bitmap is replaced by a raw pixel buffer with its width,
    /// height, stride and pixel format, and the 16-byte Guid is split into four 32-bit words,
    /// because 4 × 4 = 16 bytes.
    /// </summary>
    [Serializable]
    internal struct OsdOverlayDescMarshal
    {
        public float XPos;
        public float YPos;
        public Int32 height;
        public Int32 pixelFormat;
        /// <summary>
        /// Holds only the address of the pixel memory; this struct neither allocates nor frees that
        /// memory.
        /// </summary>
        public IntPtr buffer;
        public Int32 stride;
        public Int32 width;
        public UInt32 guid0;
        public UInt32 guid1;
        public UInt32 guid2;
        public UInt32 guid3;
    }

    /// <summary>
    /// Managed counterpart of OsdOverlayDescMarshal, with the same position fields but a Bitmap and
    /// a Guid in place of the raw buffer fields and the guid words.
    /// </summary>
    public struct OsdOverlayDesc
    {
        public float XPos;
        public float YPos;
        public Bitmap bitmap;
        public Guid guid;
    }

    /// <summary>
    /// Error codes build on 0x005AB000 with low values 1 to 8, while ERR_OK is 0 and ERR_GENERIC is
    /// -1. Each MME_ alias equals an ERR_ value, so calling ToString on a cast code may return
    /// either name.
    /// </summary>
    public enum Errors : int
    {
        ERR_OK = 0x00000000,
        ERR_NO_MEDIA = 0x005AB001,     /* No error Ok but no media in player */
        ERR_FAILED_TO_OPEN = 0x005AB002,     /* No media or media unavailable. */
        ERR_INVALID_TIMECODE = 0x005AB003,     /* Set TC failed */
        ERR_UNSUPPORTED_CODEC = 0x005AB004,     /* Unsupported codec. */
        ERR_ACCESS_MEDIA = 0x005AB005,     /* Failed to get frame or audio */
        ERR_INVALID_MEDIA = 0x005AB006,
        ERR_NOT_AVAILABLE = 0x005AB007,
        ERR_INVALID_ARGUMENT = 0x005AB008,
        ERR_GENERIC = -1,

        // The names TestPlayerDll uses for the same codes.
        MME_OK = ERR_OK,
        MME_NO_MEDIA = ERR_NO_MEDIA,
        MME_FILE_OPEN_ERROR = ERR_FAILED_TO_OPEN,
        MME_INVALID_TIME_CODE = ERR_INVALID_TIMECODE,
        MME_UNSUPPORTED_MEDIA_CODEC = ERR_UNSUPPORTED_CODEC,
        MME_MEDIA_ACCESS_ERROR = ERR_ACCESS_MEDIA,
        MME_INVALID_MEDIA = ERR_INVALID_MEDIA,
        MME_METHOD_NOT_AVAILABLE = ERR_NOT_AVAILABLE,
        MME_INVALID_ARGUMENT = ERR_INVALID_ARGUMENT
    };
}
