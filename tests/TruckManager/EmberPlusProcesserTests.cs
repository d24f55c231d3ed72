using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Lib.Base.Extensions;
using Lib.Verification;
using MultiCameraReview.Common;
using NUnit.Framework;
using TruckManagerPluginService;

namespace Tests.TruckManager
{
    /// <summary>
    /// The truck manager service's processor as an Ember+ consumer reaches it: TCP lines to the
    /// provider stand-in on 127.0.0.1. Its files are in CommonApplicationData, as the client reads them.
    /// </summary>
    [TestFixture]
    public class EmberPlusProcesserTests
    {
        private static readonly string ConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            @"TORBETOR Broadcast Equipment\Multireview\Config");
        private static readonly string PluginFile = Path.Combine(ConfigPath, "PlugInConfig", "TruckManager.plugin");
        private static readonly string McrConfigFile = Path.Combine(ConfigPath, "MCR.ConfigFile.cfg");

        private string _mcrConfigBefore;
        private TcpClient _consumer;
        private StreamReader _reader;
        private StreamWriter _writer;

        [SetUp]
        public void SetUp()
        {
            _mcrConfigBefore = File.Exists(McrConfigFile) ? File.ReadAllText(McrConfigFile) : null;
            deleteFile(PluginFile);

            // The processor listens on the port of the service's configuration.
            int port = freeTcpPort();
            var configuration = ConfigurationManager.OpenExeConfiguration(typeof(EmberPlusServiceFactory).Assembly.Location);
            configuration.AppSettings.Settings.Remove("EmberPlusPort");
            configuration.AppSettings.Settings.Add("EmberPlusPort", port.ToString());
            configuration.Save();

            EmberPlusServiceFactory.GetProcesser().Run();
            _consumer = new TcpClient("127.0.0.1", port);
            _reader = new StreamReader(_consumer.GetStream());
            _writer = new StreamWriter(_consumer.GetStream()) { AutoFlush = true };
            _consumer.ReceiveTimeout = 10000;
        }

        [TearDown]
        public void TearDown()
        {
            _consumer.Close();
            deleteFile(PluginFile);
            deleteFile(PluginFile + ".sign");
            if (_mcrConfigBefore != null)
            {
                File.WriteAllText(McrConfigFile, _mcrConfigBefore);
            }
            else
            {
                deleteFile(McrConfigFile);
            }
        }

        [Test]
        public void NodeMessageWritesTheSignedPluginSession()
        {
            _writer.WriteLine("Node\tOnLine=True\tClipDestinationPage=2\tClipDestinationBank=3\tPlaylistDestinationPage=4\tPlaylistDestinationBank=5"
                + "\tAttachServerId=1001\tAttachServerIp=127.0.0.1\tAttachServerName=XT1\tAttachRemoteId=7\tAddKeywordsOnClip=True"
                + "\tAddKeywordsOnMark=False\tAutoClipIsCustom=True\tAutoClipContent=Goal\tAutoLoadOnPGM=True\tTransitions=MIX"
                + "\tTranDurSecond=1\tTranDurFrame=12");
            // A command is answered after the node is handled: the same consumer's messages run in order.
            _writer.WriteLine("Command");
            _reader.ReadLine();

            var session = File.ReadAllText(PluginFile).ToObjectFromXml<SessionRoot>();
            var setting = session.Setting;
            Assert.AreEqual(new object[] { true, 2, 5, 1001, "XT1", 7, "Goal", TransitionTypes.MIX, 12 },
                new object[] { setting.OnLine, setting.ServerConnSetting.ClipDestination.Page, setting.ServerConnSetting.PlayListDestination.Bank,
                    setting.ServerConnSetting.AttachedServer.ServerID, setting.ServerConnSetting.AttachedServer.ServerName,
                    setting.ServerConnSetting.AttachedServer.RemoteID, setting.AutoClipNaming.Content,
                    setting.TransitionConfig.TransitionTypesConfig, setting.TransitionConfig.TransitionDuration.Frame });
            string message = null;
            Assert.IsFalse(FileVerification.VerificationChanged(PluginFile, ref message), message);
        }

        [Test]
        public void CommandPublishesTheClientConfiguration()
        {
            Directory.CreateDirectory(ConfigPath);
            var session = new SessionRoot
            {
                Setting = new SettingNode
                {
                    OnLine = true,
                    ServerConnSetting = new ConfigFileRootServerConnSetting
                    {
                        ClipDestination = new ConfigFileRootServerConnSettingClipDestination { Page = 3, Bank = 1 },
                        PlayListDestination = new ConfigFileRootServerConnSettingPlayListDestination { Page = 6, Bank = 2 },
                        AttachedServer = new ConfigFileRootServerConnSettingAttachedServer { ServerID = 12, ServerName = "XT2", ServerMtpcIp = "127.0.0.1", RemoteID = 4 }
                    }
                }
            };
            File.WriteAllText(McrConfigFile, session.ToXml());

            _writer.WriteLine("Command");
            var published = _reader.ReadLine().Split('\t');

            Assert.AreEqual("Data", published[0]);
            CollectionAssert.IsSubsetOf(new[] { "OnLine=True", "ClipDestinationPage=3", "PlaylistDestinationPage=6", "AttachServerId=12",
                "AttachServerIp=127.0.0.1", "AttachServerName=XT2", "AttachRemoteId=4" }, published);
        }

        [Test]
        public void MalformedNodeWritesNothing()
        {
            _writer.WriteLine("Node\tOnLine=maybe\tTransitions=MIX");
            _writer.WriteLine("Command");
            _reader.ReadLine();

            Assert.IsFalse(File.Exists(PluginFile));
        }

        [Test]
        public void NodeThatCannotBeSignedStillLetsTheNextMessageThrough()
        {
            // A folder where the signature goes makes every save of the plugin session fail.
            Directory.CreateDirectory(PluginFile + ".sign");
            try
            {
                _writer.WriteLine("Node\tOnLine=True\tTransitions=MIX");
                _writer.WriteLine("Command");

                Assert.AreEqual("Data", _reader.ReadLine().Split('\t')[0]);
                Assert.IsTrue(File.Exists(PluginFile));
            }
            finally
            {
                Directory.Delete(PluginFile + ".sign");
            }
        }

        private static void deleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static int freeTcpPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
