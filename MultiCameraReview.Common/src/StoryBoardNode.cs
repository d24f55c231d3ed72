/*
 * XmlSerializer shape for storyboards: a root element StoryBoard containing repeated
 * StoryBoardInfo elements. Each StoryBoardInfo element carries its scalar fields as attributes and
 * its clips as repeated ClipInfo child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MultiCameraReview.Core.Core;

// ReSharper disable once CheckNamespace
namespace MultiCameraReview.Common
{
    /// <summary>
    /// 故事版节点;
    /// </summary>
    [XmlRoot("StoryBoard")]
    public class StoryBoardNode
    {
        public StoryBoardNode()
        {
            // With the list created up front, a document without StoryBoardInfo elements still
            // gives an empty list rather than null.
            StoryBoardInfo = new List<StoryBoardNodeStoryBoardInfo>();
        }

        [XmlElement("StoryBoardInfo")]
        public List<StoryBoardNodeStoryBoardInfo> StoryBoardInfo { get; set; }
    }

    public class StoryBoardNodeStoryBoardInfo
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Umid { get; set; }

        [XmlAttribute]
        public int Pos { get; set; }

        [XmlAttribute]
        public int ServerId { get; set; }

        [XmlAttribute]
        public int Index { get; set; }
        
        /// <summary>
        /// The timecode is stored as text; no parsing or format check happens here.
        /// </summary>
        [XmlAttribute]
        public string TC { get; set; }

        [XmlAttribute]
        public ModeType Mode { get; set; }

        [XmlAttribute]
        public bool CreatedSuccess { get; set; }

        [XmlAttribute]
        public string KeyFrameFolder { get; set; }
        
        /// <summary>
        /// This list has no initializer, so it stays null when the object is built in code and
        /// nothing assigns it.
        /// </summary>
        [XmlElement("ClipInfo")]
        public List<StoryBoardNodeStoryBoardInfoClipInfo> ClipInfo { get; set; }
    }
}
