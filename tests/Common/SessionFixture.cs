using MCRTimeline.Services;
using MultiCameraReview.Common;
using MultiCameraReview.Core.Core.Messenger;

namespace Tests.Common
{
    /// <summary>
    /// The session objects as the program sets them up at start, with the files of the
    /// configuration folder they write kept aside and put back afterwards.
    /// </summary>
    internal static class SessionFixture
    {
        public static readonly string[] SessionFiles =
        {
            "Config\\MCR.ConfigFile.cfg", "Config\\MCR.ConfigFile.bak", "Config\\MCR.PlayerConfig.rcfg",
            "Config\\MCR.StoryBoradSession.rcfg", "Config\\MCR.TimeLineSession.rcfg", "Config\\IncludedServersIPs.txt"
        };

        public static void Start(CommonTestFiles files, ApplicationState state)
        {
            foreach (var file in SessionFiles)
            {
                files.Keep(file);
            }
            System.IO.File.Delete(CommonTestFiles.PathOf("Config\\IncludedServersIPs.txt"));
            ApplicationSession.RealTimeApplicationState = state;
            MessageSender.Initialize(new MultireviewMessenger());
            PlayerConfigurationManager.Instance = new PlayerConfigurationManager();
            SessionManager.Instance = new SessionManager();
            SessionManager.Instance.LoadNewSession(false);
        }
    }
}
