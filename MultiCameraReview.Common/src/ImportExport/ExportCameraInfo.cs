/*
 * XML form of one camera slot on a player page. Page, index, server and channel ids and the zoom
 * flag are written as attributes, and the zoom reference as a child element. ExportService fills
 * it from PlayerConfigurationCameraInfo, and on import it rebuilds cameras from it.
 */
using System;
using System.Xml.Serialization;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;

namespace MultiCameraReview.Common.ImportExport
{
    [XmlRoot("CameraInfo")]
    [Serializable]
    public class ExportCameraInfo
    {
        [XmlAttribute("PageIndex")]
        public Int32 PageIndex { get; set; }

        [XmlAttribute("Index")]
        public Int32 Index { get; set; }

        [XmlAttribute("ServerId")]
        public Int32 ServerId { get; set; }

        [XmlAttribute("ChannelID")]
        public Int32 ChannelID { get; set; }

        [XmlAttribute("IsZoomed")]
        public bool IsZoomed { get; set; }

        [XmlElement("ZoomReference")]
        public LayoutCheckResult ZoomReference { get; set; }
    }
}
