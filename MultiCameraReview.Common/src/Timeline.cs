/*
 * XML shape of a timeline. A "TimeLine" root holds repeated "PlayListerInfo" elements with no
 * wrapper element, and each carries Name and TimeCode attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MultiCameraReview.Common
{
    [XmlRootAttribute("TimeLine")]
    public class TimeLineNode
    {
        [XmlElementAttribute("PlayListerInfo")]
        public List<TimeLineNodePlayListerInfo> PlayListerInfo { get; set; }
    }

    [XmlRootAttribute("PlayListInfo")]
    public class TimeLineNodePlayListerInfo
    {
        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public string TimeCode { get; set; }
    }
}
