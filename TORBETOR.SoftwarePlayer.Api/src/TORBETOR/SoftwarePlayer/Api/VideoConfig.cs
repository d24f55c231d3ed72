/*
 * Holds display settings sent with OnInitialized: a skip-field flag, display size, resize mode and
 * field type. The constructor turns skip-field on, zeroes the size and sets Undefined resizing and
 * the Top field.
 */
using System.Runtime.Serialization;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.SoftwarePlayer.Api
{
    [DataContract]
    public class VideoConfig
    {
        public VideoConfig()
        {
            IsSkipField = true;
            DisplayHeight = DisplayWidth = 0;
            ResizeMode = ResizingMode.Undefined;
            FieldType = Enums.FieldType.Top;
        }

        [DataMember]
        public bool IsSkipField { get; set; }
        [DataMember]
        public int DisplayHeight { get; set; }
        [DataMember]
        public int DisplayWidth { get; set; }
        [DataMember]
        public ResizingMode ResizeMode { get; set; }
        [DataMember]
        public TORBETOR.SoftwarePlayer.Api.Enums.FieldType FieldType { get; set; }
    }
}
