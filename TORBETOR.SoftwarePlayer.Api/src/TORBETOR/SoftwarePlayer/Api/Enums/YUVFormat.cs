using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Enumération des formats vidéo actuellement géré en YUV
    /// </summary>
    [DataContract]
    public enum YuvFormat {
        /// <summary>
        /// Format YUV YYUV
        /// </summary>
        [EnumMember]
        YUVF_YYUV = 0x56555959,
        /// <summary>
        /// Format YUV YY2F
        /// </summary>
        [EnumMember]
        YUVF_YY2F = 0x46325959,
        /// <summary>
        /// Format YUV YU2F
        /// </summary>
        [EnumMember]
        YUVF_YU2F = 0x46325559,
        /// <summary>
        /// Format RBG non compressé 8-bits (Unsigned byte)
        /// </summary>
        [EnumMember]
        XRBG = 99
    }
}
