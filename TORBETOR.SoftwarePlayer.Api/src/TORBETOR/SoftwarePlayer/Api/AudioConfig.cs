/*
 * Holds two integer channel settings as a data contract, passed to OnInitialized callbacks.
 */
using System.Runtime.Serialization;

namespace TORBETOR.SoftwarePlayer.Api
{
    [DataContract]
    public class AudioConfig
    {
        [DataMember]
        public int LeftChannel { get; set; }
        [DataMember]
        public int RightChannel { get; set; }
    }
}
