/*
 * Holds the exported pages. XmlElement on the list writes each page as a repeated
 * LayoutConfigurations element with no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MultiCameraReview.Common.ImportExport
{
    [XmlRoot("PlayerConfiguration")]
    [Serializable]
    public class ExportPlayerConfiguration
    {
        [XmlElement("LayoutConfigurations")]
        public List<ExportLayoutConfiguration> LayoutConfigurations { get; set; }
    }
}
