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
        Unknown = 200,
        // Names the callers use, with the values of the members above.
        [EnumMember] CodecSDMJPEGStandard = 1,
        [EnumMember] CodecSDIMX30 = 2,
        [EnumMember] CodecSDIMX40 = 3,
        [EnumMember] CodecSDIMX50 = 4,
        [EnumMember] CodecHDMJPEGEVS = 5,
        [EnumMember] CodecHDMJPEGStandard = 6,
        [EnumMember] CodecSDMJPEGLowRes = 7,
        [EnumMember] CodecHDAvidDNxHD8bitLow = 8,
        [EnumMember] CodecHDAvidDNxHD8bitHigh = 9,
        [EnumMember] CodecHDAvidDNxHD10bitHigh = 10,
        [EnumMember] CodecSDMPEG2Intra = 11,
        [EnumMember] CodecHDMPEG2Intra = 12,
        [EnumMember] CodecHDMJPEG4bandes = 13,
        [EnumMember] CodecHDAppleProRes422 = 14,
        [EnumMember] CodecHDAppleProRes422HQ = 15,
        [EnumMember] CodecHDAppleProRes422LT = 17,
        [EnumMember] CodecSDDV = 20,
        [EnumMember] CodecSDDVCPRO = 21,
        [EnumMember] CodecSDDVCPRO50 = 22,
        [EnumMember] CodecSDDVCPROHD = 23,
        [EnumMember] CodecHDAVCIntra50 = 29,
        [EnumMember] CodecHDAVCIntra100 = 30,
        [EnumMember] CodecHDXdcamHD422_420 = 31,
        [EnumMember] CodecXdcamEX = 32,
        [EnumMember] CodecXAVCIntra50 = 33,
        [EnumMember] CodecXAVCIntra100 = 34,
        [EnumMember] CodecMpeg1 = 50,
        [EnumMember] CodecSDMPEG2 = 51,
        [EnumMember] CodecHDMPEG2 = 52,
        [EnumMember] CodecWindowsMedia = 100,
        [EnumMember] CodecXdcamProxy = 101,
        [EnumMember] CodecP2Proxy = 102,
        [EnumMember] CodecH264AVC = 103,
        [EnumMember] CodecMPeg4 = 104,
        [EnumMember] CodecBMP = 105,
        [EnumMember] CodecJPEG = 106,
        [EnumMember] CodecTGA = 107,
        [EnumMember] CodecTGAWithAlpha = 108,
        [EnumMember] CodecTIFF = 109,
        [EnumMember] CodecTIFFWithAlpha = 110,
        [EnumMember] CodecPNG = 111,
        [EnumMember] CodecPNGWithAlpha = 112,
        [EnumMember] CodecKm = 113,
        [EnumMember] CodecHDAppleProRes422Proxy = 115,
        [EnumMember] CodecAVCLongGopClass6 = 116,
        [EnumMember] CodecAVCLongGopClass12 = 117,
        [EnumMember] CodecAVCLongGopClass25 = 118,
        [EnumMember] CodecAVCLongGopClass50 = 119,
        [EnumMember] CodecUnkwown = 200,
        // Codecs the converter names that have no member above: values of their own, after Unknown.
        [EnumMember] CodecSDMPEG2LongGop = 201,
        [EnumMember] CodecSDDVdevelopment = 202,
        [EnumMember] CodecHDDVdevelopment = 203,
        [EnumMember] CodecSDIMX = 204,
        [EnumMember] CodecHDIMX = 205,
        [EnumMember] CodecFlashProres = 206,
        [EnumMember] CodecFlashUncompressed = 207,
        [EnumMember] CodecFlashCinePak = 208,
        [EnumMember] CodecFlashSOREN = 209,
        [EnumMember] CodecFlashSpark = 210,
        [EnumMember] CodecFlashSParck = 211,
        [EnumMember] CodecFlashH264 = 212,
        [EnumMember] CodecFlashWMV3 = 213,
        [EnumMember] CodecFlashWMV2 = 214,
        [EnumMember] CodecFlashWMV1 = 215,
        [EnumMember] CodecFlashMPEG4 = 216,
        [EnumMember] CodecFlashMPEG1 = 217,
        [EnumMember] CodecFlashH263 = 218,
        [EnumMember] CodecFlashH264pro = 219,
        [EnumMember] CodecFlashMJPEG = 220,
        [EnumMember] CodecFlashG2M2 = 221,
        [EnumMember] CodecFlashG2M3 = 222,
        [EnumMember] CodecFlashG2M4 = 223,
        [EnumMember] CodecFlashVP6 = 224,
        [EnumMember] CodecFlashVP8 = 225,
        [EnumMember] CodecKmt = 226,
        // Codecs of XT recorders (MetadataReadWriter.ConvertFromXTVideoFormat), on the members above.
        [EnumMember] VIDEO_CODEC_UNNKNOWN = 200,
        [EnumMember] VIDEO_CODEC_MPEG2I_50 = 12,
        [EnumMember] VIDEO_CODEC_MPEG2I_25 = 12,
        [EnumMember] VIDEO_CODEC_DVCPROHD_50 = 23,
        [EnumMember] VIDEO_CODEC_DVCPROHD_25 = 23,
        [EnumMember] VIDEO_CODEC_AVCI50_100 = 30,
        [EnumMember] VIDEO_CODEC_AVCI50_50 = 29,
        [EnumMember] VIDEO_CODEC_AVCI50_25 = 29,
        [EnumMember] VIDEO_CODEC_AVCI50_12 = 29,
        [EnumMember] VIDEO_CODEC_XDCAM_50HD422_50 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_35HD422_50 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_18HD420_50 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_50HD422_25 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_35HD422_25 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_18HD420_25 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_50HD422_30 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_35HD422_30 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_18HD420_30 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_50SD422_50 = 4,
        [EnumMember] VIDEO_CODEC_XDCAM_50SD422_25 = 4,
        [EnumMember] VIDEO_CODEC_XDCAM_50SD422_30 = 4,
        [EnumMember] VIDEO_CODEC_XDCAM_35SD422_50 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_35SD422_30 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_25SD420_50 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_25SD420_25 = 31,
        [EnumMember] VIDEO_CODEC_XDCAM_25SD420_30 = 31
    }
}
