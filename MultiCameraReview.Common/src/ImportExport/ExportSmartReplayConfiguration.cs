using System;
using System.Xml.Serialization;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Common.ImportExport
{
    /// <summary>
    /// Holds the replay transition settings; only duration and type are restored on import.
    /// </summary>
    [XmlRoot("SmartReplayConfiguration")]
    [Serializable]
    public class ExportSmartReplayConfiguration
    {
        [XmlElement("LoadToPGM")]
        public LoadToPGM LoadToPgm { get; set; }

        [XmlElement("TransitionDuration")]
        public TransitionDuration TransitionDuration { get; set; }

        [XmlElement("TransitionType")]
        public TransitionTypes TransitionType { get; set; }
    }
}
