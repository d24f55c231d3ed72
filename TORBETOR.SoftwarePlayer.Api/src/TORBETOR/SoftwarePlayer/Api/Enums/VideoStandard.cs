/*
 * Serializable video standard; its default value 0 matches no named member.
 */
using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    [DataContract]
    public enum VideoStandard
    {
        [EnumMember]
        Pal = 1,
        [EnumMember]
        Ntsc = 2,
        [EnumMember]
        Ntsc_Drop = 4,
    }
}
