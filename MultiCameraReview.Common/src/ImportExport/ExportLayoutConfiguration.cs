/*
 * XML form of one player page: page index, display text and layout type as attributes, and cameras
 * as child elements. Because CameraInfos uses XmlElement, each camera is written directly under
 * the page with no wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MultiCameraReview.Common.Message;

namespace MultiCameraReview.Common.ImportExport
{
    [XmlRoot("LayoutConfiguration")]
    [Serializable]
    public class ExportLayoutConfiguration
    {
        [XmlAttribute("PageInfo")]
        public PageType PageIndex { get; set; }

        [XmlAttribute("Display")]
        public String PageDisplay { get; set; }

        [XmlAttribute("LayoutConfig")]
        public LayoutConfigTypes LayoutConfigTypes { get; set; }

        [XmlElement("CameraInfos")]
        public List<ExportCameraInfo> CameraInfos { get; set; }
    }
}
