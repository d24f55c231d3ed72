using System;
using System.IO;
using System.Threading;
using Automation;
using NUnit.Framework;
using Xviewer;
using Xviewer.ViewModels;

namespace Tests.Xviewer
{
    /// <summary>
    /// Automation.API's calls through the remoting channel on loopback reach Xviewer's AutomationServer
    /// handlers, which drive the navigation view model (here a recording one: the real one needs WPF).
    /// The channel is the run's shared one (Tests.AutomationChannel).
    /// </summary>
    [TestFixture]
    public class AutomationServerTests
    {
        private class RecordingTarget : IAutomatedViewModel
        {
            public string Calls = "";
            public AutomationServerState Level;
            public string Caption { get; set; }
            public void SetServerUpAndRunningLevel(AutomationServerState level) { Level = level; }
            public void ExecuteOpenFileCommand(object param) { Calls += "open " + param + ";"; }
            public void ExecuteCloseFileCommand() { Calls += "close;"; }
            public void ExecutePlayPauseButtonDownCommand(EventArgs param) { Calls += "playpause;"; }
            public void ExecuteGoToStartCommand() { Calls += "start;"; }
            public void ExecuteGoToEndCommand() { Calls += "end;"; }
            public void ExecuteFastRewindCommand() { Calls += "rewind;"; }
            public void ExecuteFastForwardCommand() { Calls += "forward;"; }
            public void ExecutePreviousFrameCommand() { Calls += "previous;"; }
            public void ExecuteNextFrameCommand() { Calls += "next;"; }
            public void ExecuteBackToLiveCommand() { Calls += "live;"; }
            public string GetDuration() { return "00:01:00:00"; }
            public string GetRemainingDuration() { return "00:00:10:00"; }
            public string Kind;
            public bool IsTOD { set { Kind = "TOD"; } }
            public bool IsUser { set { Kind = "User"; } }
            public bool IsLegacy { set { Kind = "Legacy"; } }
        }

        private static string Call(Func<RemoteObject, string> call)
        {
            var remote = (RemoteObject)Activator.GetObject(typeof(RemoteObject), "tcp://localhost:1847/RemoteObject");
            string answer = null;
            Thread caller;
            // As from a client process: without the test runner's call context.
            using (ExecutionContext.SuppressFlow())
            {
                caller = new Thread(() => answer = call(remote));
                caller.Start();
            }
            caller.Join();
            return answer;
        }

        [Test]
        public void RemoteCallsReachTheHandlers()
        {
            var target = new RecordingTarget();
            bool closed = false;
            new AutomationServer(null, null, target, () => closed = true);
            string media = Path.GetTempFileName();
            try
            {
                Assert.AreEqual("PlayPause returned \"OK\"", Call(r => r.Play()));
                Assert.AreEqual(AutomationServerState.UpWithComConnected, target.Level);
                Call(r => r.GoToStart());
                Call(r => r.NextFrame());
                StringAssert.EndsWith("returned \"OK\"", Call(r => r.LoadFile(media)));
                Assert.AreEqual("File \"/no/such.mxf\" does not exist", Call(r => r.LoadFile("/no/such.mxf")));
                Assert.AreEqual("playpause;start;next;open " + media + ";", target.Calls);
                Assert.AreEqual("LoadFile 5", target.Caption);

                Assert.AreEqual("00:01:00:00", Call(r => r.GetDuration()));
                Call(r => r.CloseApplication());
                Assert.IsTrue(closed);
            }
            finally
            {
                File.Delete(media);
            }
        }

        [Test]
        public void SetTimeCodeOneTwoThreeFollowsTheViewMenusOrder()
        {
            var target = new RecordingTarget();
            new AutomationServer(null, null, target, () => { });
            string[] kinds = { "TOD", "User", "Legacy" };
            for (int type = 1; type <= 3; type++)
            {
                Assert.AreEqual("SetTimeCodeOneTwoThree returned \"OK\"", Call(r => r.SetTimeCodeOneTwoThree(type)));
                Assert.AreEqual(kinds[type - 1], target.Kind);
            }
        }
    }
}
