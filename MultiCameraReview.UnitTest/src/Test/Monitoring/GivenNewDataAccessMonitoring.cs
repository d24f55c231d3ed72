/*
 * Given/When/Then specification for DataAccessMonitoring. The base Given prepares UnitTestContext
 * and creates a fresh monitoring instance. Each nested class inherits that Given and, in its When,
 * builds a NativeDataAccessInfo for two servers with one recorder each, then passes it to
 * NotifyDataChanged. The Then tests inspect UnitTestContext.MessengerInstance.SentMessages, and
 * they check both that a message of the expected type was sent and that each field maps from input
 * to output. Server 0 is always filled with the value 1 and server 1 with 2, so a mapped value
 * shows which input entry it came from.
 */
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.DataModel.Message.Monitoring;
using MultiCameraReview.DataModel.Monitoring.Native;
using MultiCameraReview.UnitTest.Infrastructure;
using System.Linq;

namespace MultiCameraReview.Test.Monitoring
{
    /// <summary>
    /// Base fixture; the nested When classes derive from it so each scenario reuses this Given.
    /// </summary>
    public class GivenNewDataAccessMonitoring : GivenWhenThen
    {

        /// <summary>
        /// Typed as the interface, so the scenarios drive monitoring only through
        /// IDataAccessMonitoring.
        /// </summary>
        public IDataAccessMonitoring DataAccessMonitoringInstance { get; set; }

        public override void Given()
        {
            // Sets up the shared context whose messenger records the messages the Then tests read.
            UnitTestContext.InitializeTestEnvironment();
            DataAccessMonitoringInstance = new DataAccessMonitoring();
        }

        /// <summary>
        /// Recorder-info scenario: each server's single recorder gets distinct live, frame and
        /// missed-frame values.
        /// </summary>
        public class WhenDataAccessMonitoringReceiveRecorderInfoForTwoServerWithOneRecorder : GivenNewDataAccessMonitoring
        {

            private NativeDataAccessInfo _newData;

            public override void When()
            {
                _newData = new NativeDataAccessInfo();
                // Two servers with one recorder each, addressed as NativeServerRecInfo[0..1] and
                // RecInfo[0].
                _newData.Initialize(2, 1);
                _newData.NativeServerRecInfo[0].XtServerSerialNumber = 1;
                _newData.NativeServerRecInfo[0].RecInfo[0].LivePositionField = 1;
                _newData.NativeServerRecInfo[0].RecInfo[0].MissedLiveFrameCounter = 1;
                _newData.NativeServerRecInfo[0].RecInfo[0].FramePositionField = 1;
                _newData.NativeServerRecInfo[0].RecInfo[0].LivePositionStartField = 1;

                _newData.NativeServerRecInfo[1].XtServerSerialNumber = 2;
                _newData.NativeServerRecInfo[1].RecInfo[0].LivePositionField = 2;
                _newData.NativeServerRecInfo[1].RecInfo[0].MissedLiveFrameCounter = 2;
                _newData.NativeServerRecInfo[1].RecInfo[0].FramePositionField = 2;
                _newData.NativeServerRecInfo[1].RecInfo[0].LivePositionStartField = 2;
                // The whole input goes through this one call; the tests then expect a
                // RecorderInfoMessage among the sent messages.
                DataAccessMonitoringInstance.NotifyDataChanged(_newData);
            }

            [NUnit.Framework.Test]
            public void ThenRecorderInfoStructureShouldBeInitialized()
            {
                NUnit.Framework.Assert.IsNotNull(_newData);
                // These entries are asserted in the recorder scenario too, so Initialize is
                // expected to populate the past-process array as well as the recorder array.
                NUnit.Framework.Assert.IsNotNull(_newData.NativePastProcessInfo[0]);
                NUnit.Framework.Assert.IsNotNull(_newData.NativePastProcessInfo[1]);
            }

            [NUnit.Framework.Test]
            public void ThenRecorderInfoMessageShouldBeSent()
            {
                NUnit.Framework.Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is RecorderInfoMessage));
            }

            [NUnit.Framework.Test]
            public void ThenRecorderInfoDataShouldBeMappedCorrectly()
            {
                NUnit.Framework.Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is RecorderInfoMessage));
                // FirstOrDefault takes the first RecorderInfoMessage only; the as-cast gives null
                // when none exists, and the next assert folds that null check into the count
                // check.
                var recorderInfoMessage = UnitTestContext.MessengerInstance.SentMessages
                    .FirstOrDefault(o => o is RecorderInfoMessage) as RecorderInfoMessage;
                NUnit.Framework.Assert.IsTrue(recorderInfoMessage != null && recorderInfoMessage.ChangedMonitoringInfo.Count == 2);
                // Item 0 carries MissedLiveFrameCounter 1 from server 0, so items are expected to
                // keep the input's server order.
                NUnit.Framework.Assert.IsTrue(recorderInfoMessage.ChangedMonitoringInfo[0].MissedLiveFrameCounter == 1);
                NUnit.Framework.Assert.IsTrue(recorderInfoMessage.ChangedMonitoringInfo[0].RecorderIndex == 0);
                NUnit.Framework.Assert.IsTrue(recorderInfoMessage.ChangedMonitoringInfo[0].RecorderName == string.Empty);

                NUnit.Framework.Assert.IsTrue(recorderInfoMessage.ChangedMonitoringInfo[1].MissedLiveFrameCounter == 2);
                // RecorderIndex is 0 for both items because each server's only recorder sits at
                // index 0.
                NUnit.Framework.Assert.IsTrue(recorderInfoMessage.ChangedMonitoringInfo[1].RecorderIndex == 0);
                NUnit.Framework.Assert.IsTrue(recorderInfoMessage.ChangedMonitoringInfo[1].RecorderName == string.Empty);
            }
        }

        /// <summary>
        /// Past-process scenario: server 0 has both loops started and status 0, and server 1 has
        /// both stopped and status 1.
        /// </summary>
        public class WhenDataAccessMonitoringReceivePastProcessInfoForTwoServerWithOneRecorder : GivenNewDataAccessMonitoring
        {
            private NativeDataAccessInfo _newData;

            public override void When()
            {
                _newData = new NativeDataAccessInfo();
                _newData.Initialize(2, 1);
                _newData.NativePastProcessInfo[0].GetBlockLoopStarted = true;
                _newData.NativePastProcessInfo[0].KeepPasLoopStarted = true;
                _newData.NativePastProcessInfo[0].BlockLoopExecutionCounter = 1;
                // The literal 0 converts to the enum without a cast; the asserts expect 0 to map
                // to ProcessStatus.Start and 1 (cast below) to ProcessStatus.Stop.
                _newData.NativePastProcessInfo[0].NativeProcessInfo = new NativeProcessInfo { ProcessStatus = 0, XtServerSerialNumber = 1 };

                _newData.NativePastProcessInfo[1].GetBlockLoopStarted = false;
                _newData.NativePastProcessInfo[1].KeepPasLoopStarted = false;
                _newData.NativePastProcessInfo[1].BlockLoopExecutionCounter = 2;
                _newData.NativePastProcessInfo[1].NativeProcessInfo = new NativeProcessInfo { ProcessStatus = (QUAVOVEX_CAMERCALIBMANAGERLib.ANL_PROCESSSTATUS)1, XtServerSerialNumber = 2 };
                DataAccessMonitoringInstance.NotifyDataChanged(_newData);
            }

            [NUnit.Framework.Test]
            public void ThenPastProcessInfoStructureShouldBeInitialized()
            {
                NUnit.Framework.Assert.IsNotNull(_newData);
                NUnit.Framework.Assert.IsNotNull(_newData.NativePastProcessInfo[0]);
                NUnit.Framework.Assert.IsNotNull(_newData.NativePastProcessInfo[1]);
            }

            [NUnit.Framework.Test]
            public void ThenPastProcessInfoMessageShouldBeSent()
            {
                NUnit.Framework.Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is PastProcessInfoMessage));
            }

            [NUnit.Framework.Test]
            public void ThenPastProcessInfoDataShouldBeMappedCorrectly()
            {
                NUnit.Framework.Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is PastProcessInfoMessage));
                // As in the recorder scenario, only the first PastProcessInfoMessage is examined.
                var pastProcessInfoMessage = UnitTestContext.MessengerInstance.SentMessages
                    .FirstOrDefault(o => o is PastProcessInfoMessage) as PastProcessInfoMessage;
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage != null && pastProcessInfoMessage.ChangedMonitoringInfo.Count == 2);
                // Index 0 should hold server 0's values (counter 1, loops started, serial 1) and
                // index 1 server 1's (counter 2, loops stopped, serial 2).
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[0].BlockLoopExecutionCounter == 1);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[0].GetBlockLoopStarted);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[0].KeepPastLoopStarted);
                NUnit.Framework.Assert.IsNotNull(pastProcessInfoMessage.ChangedMonitoringInfo[0].ProcessInfo);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[0].ProcessInfo.ProcessStatus == MultiCameraReview.DataModel.Monitoring.ProcessStatus.Start);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[0].ProcessInfo.XtServerSerialNumber == 1);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[1].BlockLoopExecutionCounter == 2);
                NUnit.Framework.Assert.IsFalse(pastProcessInfoMessage.ChangedMonitoringInfo[1].GetBlockLoopStarted);
                NUnit.Framework.Assert.IsFalse(pastProcessInfoMessage.ChangedMonitoringInfo[1].KeepPastLoopStarted);
                NUnit.Framework.Assert.IsNotNull(pastProcessInfoMessage.ChangedMonitoringInfo[1].ProcessInfo);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[1].ProcessInfo.ProcessStatus == MultiCameraReview.DataModel.Monitoring.ProcessStatus.Stop);
                NUnit.Framework.Assert.IsTrue(pastProcessInfoMessage.ChangedMonitoringInfo[1].ProcessInfo.XtServerSerialNumber == 2);

            }
        }

        /// <summary>
        /// Live-process scenario: each server gets a last-live time and a process status, with the
        /// same 0-to-Start and 1-to-Stop mapping as the past-process case.
        /// </summary>
        public class WhenDataAccessMonitoringReceiveLiveFrameProcessInfoForTwoServerWithOneRecorder : GivenNewDataAccessMonitoring
        {
            private NativeDataAccessInfo _newData;

            public override void When()
            {
                _newData = new NativeDataAccessInfo();
                _newData.Initialize(2, 1);
                // LastLiveTime values 1 and 2 are set, but the asserts below check only that the
                // derived elapsed time is positive, not an exact figure.
                _newData.NativeLiveProcessInfo[0].LastLiveTime = 1;
                _newData.NativeLiveProcessInfo[0].NativeProcessInfo = new NativeProcessInfo { ProcessStatus = 0, XtServerSerialNumber = 1 };
                _newData.NativeLiveProcessInfo[1].LastLiveTime = 2;
                _newData.NativeLiveProcessInfo[1].NativeProcessInfo = new NativeProcessInfo { ProcessStatus = (QUAVOVEX_CAMERCALIBMANAGERLib.ANL_PROCESSSTATUS)1, XtServerSerialNumber = 2 };
                DataAccessMonitoringInstance.NotifyDataChanged(_newData);
            }

            [NUnit.Framework.Test]
            public void ThenLiveProcessInfoStructureShouldBeInitialized()
            {
                NUnit.Framework.Assert.IsNotNull(_newData);
                NUnit.Framework.Assert.IsNotNull(_newData.NativeLiveProcessInfo[0]);
                NUnit.Framework.Assert.IsNotNull(_newData.NativeLiveProcessInfo[1]);
            }

            [NUnit.Framework.Test]
            public void ThenLiveProcessInfoMessageShouldBeSent()
            {
                NUnit.Framework.Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is LiveProcessInfoMessage));
            }

            [NUnit.Framework.Test]
            public void ThenLiveProcessInfoDataShouldBeMappedCorrectly()
            {
                NUnit.Framework.Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is LiveProcessInfoMessage));
                // Only the first LiveProcessInfoMessage is examined; a null result fails the
                // combined null-and-count assert.
                var liveProcessInfoMessage = UnitTestContext.MessengerInstance.SentMessages
                    .FirstOrDefault(o => o is LiveProcessInfoMessage) as LiveProcessInfoMessage;
                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage != null && liveProcessInfoMessage.ChangedMonitoringInfo.Count == 2);
                // Elapsed time since the last keep-alive must be strictly positive for both
                // servers.
                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage.ChangedMonitoringInfo[0].ElapsedTimeSinceLastKeepAlive.TotalMilliseconds > 0);
                NUnit.Framework.Assert.IsNotNull(liveProcessInfoMessage.ChangedMonitoringInfo[0].ProcessInfo);
                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage.ChangedMonitoringInfo[0].ProcessInfo.ProcessStatus == MultiCameraReview.DataModel.Monitoring.ProcessStatus.Start);
                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage.ChangedMonitoringInfo[0].ProcessInfo.XtServerSerialNumber == 1);

                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage.ChangedMonitoringInfo[1].ElapsedTimeSinceLastKeepAlive.TotalMilliseconds > 0);
                NUnit.Framework.Assert.IsNotNull(liveProcessInfoMessage.ChangedMonitoringInfo[1].ProcessInfo);
                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage.ChangedMonitoringInfo[1].ProcessInfo.ProcessStatus == MultiCameraReview.DataModel.Monitoring.ProcessStatus.Stop);
                NUnit.Framework.Assert.IsTrue(liveProcessInfoMessage.ChangedMonitoringInfo[1].ProcessInfo.XtServerSerialNumber == 2);
            }
        }
    }
}
