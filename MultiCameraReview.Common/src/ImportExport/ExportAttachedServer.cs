/*
 * XML form of the attached server. RemoteId is written as RemoteLSMId and ServerMtpcIp as
 * ServerMTPCAddress. Inside ExportConfigurationNode, the element is named ExportAttachedServer.
 */
using System;
using System.Xml.Serialization;

namespace MultiCameraReview.Common.ImportExport
{
    [XmlRoot("AttechedServer")]
    [Serializable]
    public class ExportAttachedServer
    {
        [XmlElement("ServerId")]
        public int ServerId { get; set; }

        [XmlElement("RemoteLSMId")]
        public int RemoteId { get; set; }

        [XmlElement("ServerMTPCAddress")]
        public string ServerMtpcIp { get; set; }

        [XmlElement("Remote")]
        public string Remote { get; set; }
    }
}
