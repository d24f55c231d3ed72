/*
 * Keeps the timeline session as a singleton TimeLineNode that is saved to and restored from an XML
 * configuration file. LoadSession replaces TimeLine only when the file exists; otherwise it keeps
 * the current value, which is null unless CreateTimeLineNode has been called.
 */
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Helper;
using System.Collections.Generic;
using Lib.Base.Extensions;

namespace MultiCameraReview.Common
{
    [FileRefrence("Config\\MCR.TimeLineSession.rcfg")]
    public class TimeLineSession
    {
       
        private static readonly TimeLineSession _instance = new TimeLineSession();

        private TimeLineSession()
        { }

        public static TimeLineSession Instance { get { return _instance; } }

        public TimeLineNode TimeLine { get; set; }

        public void CreateTimeLineNode()
        {
            this.TimeLine = new TimeLineNode
            {
                PlayListerInfo = new List<TimeLineNodePlayListerInfo>()
            };
        }

        public void Save()
        {
            var xml = TimeLine.ToXml();
            IOHelper.WriteToFile(Instance, xml);
        }

        public void LoadSession()
        {
            if (IOHelper.Exists(Instance))
            {
                string xml = IOHelper.ReadFile(Instance);
                TimeLine = XmlExtensions.ToObjectFromXml<TimeLineNode>(xml);
            }
        }
    }
}
