using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Video type enumerator
    /// </summary>
    [DataContract]
    public enum VideoTypeEnum
    {
        /// <summary>
        /// Standard 576P, 480P, 576i, 480i
        /// </summary>
        [EnumMember]
        standard = 0,
        /// <summary>
        /// 1080P
        /// </summary>
        [EnumMember]
        _1080p = 1,
        /// <summary>
        /// 3D
        /// </summary>
        [EnumMember]
        _3D = 2,
        /// <summary>
        /// Unknown video type
        /// </summary>
        [EnumMember]
        Unknown = 3,
        // Names the callers use, with the values of the members above.
        [EnumMember] _1080P = 1
    }
}
