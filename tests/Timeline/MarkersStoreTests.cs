using System.Collections.Generic;
using Lib.Base;
using Lib.Common.Enum;
using Lib.Common.Time;
using MCRTimeline;
using MultiCameraReview.Core.Core;
using NUnit.Framework;

namespace Tests.Timeline
{
    /// <summary>
    /// The form in which MCRTimelineControl saves its markers to Config\MCR.Markers.cfg and reads them back.
    /// </summary>
    [TestFixture]
    public class MarkersStoreTests
    {
        [Test]
        public void MarkersAndRangeAreReadBackAsSaved()
        {
            var start = new TimeCode(FrameRate.PAL, 2026, 12, 13, 10, 0, 0, 0, true);
            var end = new TimeCode(FrameRate.PAL, 2026, 12, 13, 10, 10, 0, 0, true);
            var marker = new MarkerForStore
            {
                TimeCode = new TimeCode(FrameRate.PAL, 2026, 12, 13, 10, 5, 0, 12, true),
                MarkerType = MarkerType.NormalMarker,
                MarkerId = "m1",
                MarkerName = "Goal",
                CreateModeType = ModeType.HighLights,
                Keywords = new[] { "goal" }
            };

            var read = new MarkersInfoForStore(new List<MarkerForStore> { marker }, start, end).ToBytes().ToObject<MarkersInfoForStore>();

            Assert.AreEqual(start, read.StartTimeCode);
            Assert.AreEqual(end, read.EndTimeCode);
            Assert.AreEqual(marker.TimeCode, read.MarkersInfo[0].TimeCode);
            Assert.AreEqual("Goal", read.MarkersInfo[0].MarkerName);
            Assert.AreEqual(ModeType.HighLights, read.MarkersInfo[0].CreateModeType);
            CollectionAssert.AreEqual(new[] { "goal" }, read.MarkersInfo[0].Keywords);
        }
    }
}
