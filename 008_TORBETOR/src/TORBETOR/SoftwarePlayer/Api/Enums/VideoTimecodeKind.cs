using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    /// <summary>
    /// Kind of timecode attached to the video.
    /// </summary>
    [DataContract]
   public enum VideoTimecodeKind
    {
        /// <summary>
        /// Usr is 0, so an unset field reads as Usr.
        /// </summary>
        [EnumMember]
        Usr = 0,
        [EnumMember]
        Tod = 1,
        [EnumMember]
        Legacy = 2,
        [EnumMember]
        Offset = 3
    }
}
