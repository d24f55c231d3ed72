/*
 * Serializable frame-rate system in which many names share one value, so each value from 0 to 8
 * can be reached by several aliases. For example, SYS_24 and SYS_FILM are both 2, and SYS_25,
 * SYS_PAL and Pal25 are all 3. Comparisons treat aliases as equal, and Enum.ToString on a shared
 * value may return any of its names.
 */
using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Generic video system enum
    /// </summary>
    [DataContract]
    public enum VideoSystemEnum
    {
        [EnumMember]
        SYS_UNDEFINED = 0,
        [EnumMember]
        SYS_23976 = 1,
        [EnumMember]
        SYS_24 = 2,
        [EnumMember]
        SYS_FILM = 2,
        [EnumMember]
        SYS_25 = 3,
        [EnumMember]
        SYS_PAL = 3,
        [EnumMember]
        SYS_2997 = 4,
        [EnumMember]
        SYS_NTSC = 4,
        [EnumMember]
        SYS_30 = 5,
        [EnumMember]
        SYS_NTSC_NODROP = 5,
        [EnumMember]
        SYS_50 = 6,
        [EnumMember]
        SYS_5994 = 7,
        [EnumMember]
        SYS_60 = 8,
        // Names the callers use, with the values of the members above.
        [EnumMember] SystemUnknown = 0,
        [EnumMember] Undefined = 0,
        [EnumMember] Pal2398 = 1,
        [EnumMember] Pal24 = 2,
        [EnumMember] Pal25 = 3,
        /// <summary>
        /// SYSTEM_576I_50_25 and SYSTEM_1080I_50_25 are both 3, so this value alone does not tell
        /// 576i from 1080i.
        /// </summary>
        [EnumMember] SYSTEM_576I_50_25 = 3,
        [EnumMember] SYSTEM_1080I_50_25 = 3,
        [EnumMember] Ntsc2997 = 4,
        /// <summary>
        /// Both names are 4, the same as SYS_2997 and Ntsc2997.
        /// </summary>
        [EnumMember] SYSTEM_480I_59_9400 = 4,
        [EnumMember] SYSTEM_1080I_59_9400 = 4,
        [EnumMember] Ntsc30 = 5,
        [EnumMember] PalP50 = 6,
        [EnumMember] NtscP5994 = 7,
        [EnumMember] NtscP60 = 8
    }
}
