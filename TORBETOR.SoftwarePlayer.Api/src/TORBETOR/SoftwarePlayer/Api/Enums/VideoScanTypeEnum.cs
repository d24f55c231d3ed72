using System;
using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Type de scan de la vidéo
    /// </summary>
    [DataContract]
    public enum VideoScanTypeEnum
    {
        /// <summary>
        /// Progressive
        /// </summary>
        [EnumMember]
        PROGRESSIVE = 0,
        /// <summary>
        /// Enterlacé
        /// </summary>
        [EnumMember]
        INTERLACED = 1,
        /// <summary>
        /// Unknown scan type
        /// </summary>
        [EnumMember]
        UNKNOWN = 2,
        // Names the callers use, with the values of the members above.
        [EnumMember] Progressive = 0,
        [EnumMember] Interlaced = 1,
        [EnumMember] Unknown = 2
    }
}
