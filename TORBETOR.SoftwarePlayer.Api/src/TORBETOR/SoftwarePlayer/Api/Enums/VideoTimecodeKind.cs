/*
 * Serializable timecode kind with values 0 to 3. Each value carries several names, for example
 * User, VITC and VTK_USER all equal Usr.
 */
using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api.Enums
{
    [DataContract]
   public enum VideoTimecodeKind
    {
        [EnumMember]
        Usr = 0,
        [EnumMember]
        Tod = 1,
        [EnumMember]
        Legacy = 2,
        [EnumMember]
        Offset = 3,
        // Names the callers use, with the values of the members above.
        [EnumMember] User = 0,
        [EnumMember] VITC = 0,
        [EnumMember] VTK_USER = 0,
        [EnumMember] Rails = 1,
        /// <summary>
        /// LTC and Rails are the same value as Tod, 1.
        /// </summary>
        [EnumMember] LTC = 1,
        [EnumMember] NonDrop = 2,
        [EnumMember] VTC_KIND_SRC = 2,
        [EnumMember] Relative = 3,
        [EnumMember] Primary = 3
    }
}
