/*
 * XML-serialisable record of one storyboard clip. It holds timecodes, channel and server
 * identifiers, transition effect settings, page placement and status flags. XmlSerializer writes
 * it under a "Clip" root, and each property marked XmlAttribute becomes an attribute with the same
 * name as the property. The two unmarked public properties become child elements instead.
 */
namespace MultiCameraReview.Common
{
    using System.Xml.Serialization;

    /// <summary>
    /// The root name applies only when a Clip is serialised on its own. Inside another object, the
    /// containing member decides the element name.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Clip")]
    public class StoryBoardNodeStoryBoardInfoClipInfo {
    
        /// <summary>
        /// A string attribute that is null is left out of the XML. Numeric and bool attributes are
        /// always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get;
            set;
        }
        
        /// <summary>
        /// Enum attributes are written and read by member name, so renaming an enum member breaks
        /// XML files already saved.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Lib.Common.Enum.FrameRate FrameRate
        {
            get;
            set;
        }
        
        /// <summary>
        /// Timecodes are kept as plain strings, with no format check on write or read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TcIn
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TcOut
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GbTcIn
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GbTcOut
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float SuperlsmChannel
        {
            get;
            set;
        }
        
        /// <summary>
        /// Stored by member name, like FrameRate, so the LAL effect enum names must stay stable.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ObroRen.LAL_VIDEOEFFECTTYPE VideoFxType
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort VideoFxDur
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ChannelName
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PageID
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PageIndex
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TcShow
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Pos
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ChId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Umid
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint DesServerid
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint SourceServerid
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SourceServerName
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OldChannelName
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint OldSourceServerId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint OldDesServerId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MakeLocal
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte OldChannelId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long Durtion
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AddToPLSuccess
        {
            get;
            set;
        }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsExternal
        {
            get;
            set;
        }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsLoaded
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImagePath
        {
            get;
            set;
        }

        /// <summary>
        /// This property has no XmlAttribute, so XmlSerializer writes it as a child element.
        /// </summary>
        public bool IsVisibility
        {
            get;
            set;
        }

        /// <summary>
        /// Has no attribute marker, so XmlSerializer writes it as an element with one "string"
        /// child per entry; a null array is left out.
        /// </summary>
        public string[] KeywordArray
        {
            get;
            set;
        }
    
        /// <summary>
        /// The explicit attribute name is the same as the property name, so renaming the property
        /// does not change the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("ServerIP")]
        public string ServerIP
        {
            get;
            set;
        }
    
        [System.Xml.Serialization.XmlAttributeAttribute("TrainId")]
        public string TrainId
        {
            get;
            set;
        }
    }
}
