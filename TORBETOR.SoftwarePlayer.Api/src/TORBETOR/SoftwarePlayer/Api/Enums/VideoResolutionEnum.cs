using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Generic video standard enumerator
    /// </summary>
    [DataContract]
    public enum VideoResolutionEnum
    {
        /// <summary>
        /// Undefined is 0, so an unset field reads as Undefined. Values here are one higher than
        /// the matching names in VideoDefinitionEnum (SD525 is 1 here, SD_525 is 0 there), so
        /// casting one enum to the other shifts the picture size.
        /// </summary>
        [EnumMember]
        Undefined = 0,
        /// <summary>
        /// Description d'une définition SD 525
        /// </summary>
        [EnumMember]
        SD525 = 1,
        /// <summary>
        /// Description d'une définition SD 625
        /// </summary>
        [EnumMember]
        SD625 = 2,
        /// <summary>
        /// Description d'une définition HD 720
        /// </summary>
        [EnumMember]
        HD720 = 3,
        /// <summary>
        /// Description d'une définition HD 1080
        /// </summary>
        [EnumMember]
        HD1080 = 4,
        /// <summary>
        /// QCIF
        /// </summary>
        [EnumMember]
        QCIF240 = 17,
        /// <summary>
        /// QCIF
        /// </summary>
        [EnumMember]
        QCIF288 = 18

    }
}
