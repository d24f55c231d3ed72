using System;
using System.Xml.Serialization;

namespace MultiCameraReview.Common.ImportExport
{
    /// <summary>
    /// Byte-typed page and bank limit these values to 0 through 255.
    /// </summary>
    [XmlRoot("ClipGridConfiguration")]
    [Serializable]
    public class ExportClipGridConfiguration
    {
        /// <summary>
        /// Default clipgrid page
        /// </summary> 
        [XmlElement("DefaultClipGridPage")]
        public byte DefaultClipGridPage { get; set; }

        /// <summary>
        /// Default clipgrid bank
        /// </summary> 
        [XmlElement("DefaultClipGridBank")]
        public byte DefaultClipGridBank { get; set; }

        /// <summary>
        /// The Default ClipGrid ServerId
        /// </summary> 
        [XmlElement("DefaultClipGridServerId")]
        public UInt32 DefaultClipGridServerId { get; set; }


        /// <summary>
        /// Default clip scrollbar position
        /// </summary> 
        [XmlElement("DefaultClipGridScrollBarPosition")]
        public double DefaultClipGridScrollBarPosition { get; set; }
    }
}
