using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Video codec.
    /// </summary>
    [DataContract]
    public enum VideoCodecEnum
    {
        /// <summary>
        /// EDITOR SD
        /// </summary>
        [EnumMember]
        SD_MJPEG_Standard = 1,
        /// <summary>
        /// Sony IMX30
        /// </summary>        
        [EnumMember]
        IMX_30 = 2,
        /// <summary>
        /// Sony IMX40
        /// </summary>
        [EnumMember]
        IMX_40 = 3,
        /// <summary>
        /// Sony IMX50
        /// </summary>
        [EnumMember]
        IMX_50 = 4,
        /// <summary>
        /// EDITOR HD
        /// </summary>
        [EnumMember]
        HD_MJPEG_TORBETOR = 5,
        /// <summary>
        /// EDITOR HD
        /// </summary>
        [EnumMember]
        HD_MJPEG_Standard = 6,
        /// <summary>
        /// RADIUX SD
        /// </summary>  
        [EnumMember]
        SD_MJPEG_LowRes = 7,
        /// <summary>
        /// DNHD low
        /// </summary>
        [EnumMember]
        Avid_DNxHD_8_b_Low = 8,
        /// <summary>
        /// DNHD High
        /// </summary>
        [EnumMember]
        Avid_DNxHD_8_b_High = 9,
        /// <summary>
        /// DNHD High
        /// </summary>
        [EnumMember]
        Avid_DNxHD_10_b_High = 10,
        /// <summary>
        /// Mpeg SD
        /// </summary>
        [EnumMember]
        SD_MPEG2_Intra = 11,
        /// <summary>
        /// Mpeg HD
        /// </summary>
        [EnumMember]
        HD_MPEG2_Intra = 12,
        /// <summary>
        /// Hd Mjpeg TORBETOR
        /// </summary>
        [EnumMember]
        HD_MJPEG_4_bandes_MSBF = 13,
        /// <summary>
        /// Apple proRes 422
        /// </summary>
        [EnumMember]
        Apple_ProRes_422 = 14,
        /// <summary>
        /// Apple proRes 422 HQ
        /// </summary>
        [EnumMember]
        Apple_ProRes_422_HQ = 15,

        /// <summary>
        /// Mpeg HD
        /// </summary>
        [EnumMember]
        HD_MPEG2_IntraBis = 16,
        /// <summary>
        /// Apple proRes 422 LT
        /// </summary>
        [EnumMember]
        Apple_ProRes_422_LT = 17,
        /// <summary>
        /// DV
        /// </summary>
        [EnumMember]
        DV = 20,
        /// <summary>
        /// DV
        /// </summary>
        [EnumMember]
        DVCPRO = 21,
        /// <summary>
        /// DV
        /// </summary>
        [EnumMember]
        DVCPRO50 = 22,
        /// <summary>
        /// DV
        /// </summary>
        [EnumMember]
        DVCPRO_HD = 23,
        /// <summary>
        /// P2 50 Mbits/s 1080
        /// </summary>
        [EnumMember]
        AVC_Intra_50 = 29,
        /// <summary>
        /// P2 100 Mbits/s 1080
        /// </summary>
        [EnumMember]
        AVC_Intra_100 = 30,
        /// <summary>
        /// XDCAM 4:2:2 and 4:2:0
        /// </summary>
        [EnumMember]
        XDCAM_HD_422_and_420 = 31,
        /// <summary>
        /// XDCAM EX 35 Mbps
        /// </summary>
        [EnumMember]
        XDCAM_EX = 32,
        /// <summary>
        /// XAVC Intra 50
        /// </summary>
        [EnumMember]
        XAVC_Intra_50 = 33,
        /// <summary>
        /// XAVC Intra 100
        /// </summary>
        [EnumMember]
        XAVC_Intra_100 = 34,
        /// <summary>
        /// MPEG1
        /// </summary>
        [EnumMember]
        MPEG1 = 50,
        /// <summary>
        /// Long GOP MPEG2 SD
        /// </summary>
        [EnumMember]
        SD_MPEG2 = 51,
        /// <summary>
        /// Long GOP MPEG2 HD
        /// </summary>
        [EnumMember]
        HD_MPEG2 = 52,
        /// <summary>
        /// Windows Media File
        /// </summary>
        [EnumMember]
        Windows_Media = 100,
        /// <summary>
        /// XDCAM proxy
        /// </summary>
        [EnumMember]
        XDCAM_Proxy = 101,
        /// <summary>
        /// P2 proxy
        /// </summary>
        [EnumMember]
        P2_Proxy = 102,
        /// <summary>
        /// AVC
        /// </summary>
        [EnumMember]
        H264_AVC = 103,
        /// <summary>
        /// MPEG4
        /// </summary>
        [EnumMember]
        MPEG4 = 104,
        /// <summary>
        /// Bitmap Picture
        /// </summary>
        [EnumMember]
        Bitmap_Picture = 105,
        /// <summary>
        /// JPEG Picture
        /// </summary>
        [EnumMember]
        Jpeg_Picture = 106,
        /// <summary>
        /// TGA Picture
        /// </summary>
        [EnumMember]
        TGA_Picture = 107,
        /// <summary>
        /// TGA Picture with alpha
        /// </summary>
        [EnumMember]
        TGA_with_alpha_Picture = 108,
        /// <summary>
        /// TIFF Picture
        /// </summary>
        [EnumMember]
        TIFF_Picture = 109,
        /// <summary>
        /// TIFF Picture with alpha
        /// </summary>
        [EnumMember]
        TIFF_with_alpha_Picture = 110,
        /// <summary>
        /// PNG Picture
        /// </summary>
        [EnumMember]
        PNG_Picture = 111,
        /// <summary>
        /// PNG Picture with alpha
        /// </summary>
        [EnumMember]
        PNG_with_alpha_Picture = 112,
        /// <summary>
        /// Grass Valley KMDC
        /// </summary>
        [EnumMember]
        KM = 113,
        /// <summary>
        /// Apple proRes 422 proxy
        /// </summary>
        [EnumMember]
        Apple_ProRes_422_Proxy = 115,
        /// <summary>
        /// Sony 6mbit/s AVCI
        /// </summary>
        [EnumMember]
        AVC_LongGop_6 = 116,
        /// <summary>
        /// Sony 12mbit/s AVCI
        /// </summary>
        [EnumMember]
        AVC_LongGop_12 = 117,
        /// <summary>
        /// Sony 25mbit/s AVCI
        /// </summary>
        [EnumMember]
        AVC_LongGop_25 = 118,
        /// <summary>
        /// Sony 50mbit/s AVCI
        /// </summary>
        [EnumMember]
        AVC_LongGop_50 = 119,
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown = 200
    }
}
