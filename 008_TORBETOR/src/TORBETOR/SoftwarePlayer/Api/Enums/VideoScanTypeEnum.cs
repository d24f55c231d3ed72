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
        UNKNOWN = 2
    }
}
