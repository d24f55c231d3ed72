using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Generic video standard enumerator
    /// </summary>
    [DataContract]
    public enum VideoDefinitionEnum
    {
        /// <summary>
        /// Description d'une définition SD 525
        /// </summary>
        [EnumMember]
        SD_525 = 0,
        /// <summary>
        /// Description d'une définition SD 625
        /// </summary>
        [EnumMember]
        SD_625 = 1,
        /// <summary>
        /// Description d'une définition HD 720
        /// </summary>
        [EnumMember]
        HD_720 = 2,
        /// <summary>
        /// Description d'une définition HD 1080
        /// </summary> 
        [EnumMember]
        HD_1080 = 3,
        /// <summary>
        /// Proxy
        /// </summary>
        [EnumMember]
        PROXY = 4,
        /// <summary>
        /// unknown image size
        /// </summary>
        [EnumMember]
        UNKNOWN = 17,
        // Names the callers use, with the values of the members above.
        [EnumMember] Def525 = 0,
        [EnumMember] Def625 = 1,
        [EnumMember] VD_SD = 1,
        [EnumMember] Def720 = 2,
        [EnumMember] Def1080 = 3,
        [EnumMember] DefProxy = 4,
        [EnumMember] DefUnknown = 17
    }
}
