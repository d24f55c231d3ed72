/*
 * Saves the current session to an XML file and loads one back. Export gathers settings from the
 * SessionManager singleton and camera pages from PlayerConfigurationManager into an
 * ExportConfigurationNode tree, serializes it and overwrites the target file. Import reads the
 * file and validates it against ExportValidator.xsd. Only if no error or warning is reported does
 * it deserialize the file, start a new session and push the values into SessionManager, with the
 * rebuilt camera pages stored in PlayerConfigurationImported. Import logs any failure and returns
 * false, while Export logs and rethrows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Lib.Base.Extensions;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Common.ImportExport
{
    public static class ExportService
    {
        /// <summary>
        /// 将session信息保存到Log文件夹里
        /// </summary>
        public static void SaveToLogFolder()
        {
        }

        /// <summary>
        /// 将session信息分别保存指定路径
        /// </summary>
        /// <param name="path">路径</param>
        public static void Export(string path)
        {
            ExportConfigurationNode configuration = BuildExportConfiguration();
            if (configuration != null)
                Save(configuration,path);
        }

        /// <summary>
        /// Build exportConfigurationNode
        /// </summary>
        /// <returns></returns>
        private static ExportConfigurationNode BuildExportConfiguration()
        {
            // An offline session gets placeholder values, so the element is still written.
            // ImportToSession reads it only when OnlineMode is true.
            ExportAttachedServer attachedServer = new ExportAttachedServer();
            //如果是在线
            if (SessionManager.Instance.IsOnline())
            {
                // GetAttachedServer is called again for each field, so the four values come from
                // four separate calls.
                attachedServer.ServerId = SessionManager.Instance.GetAttachedServer().ServerID;
                attachedServer.RemoteId = SessionManager.Instance.GetAttachedServer().RemoteID;
                attachedServer.ServerMtpcIp = SessionManager.Instance.GetAttachedServer().ServerMtpcIp;
                attachedServer.Remote = SessionManager.Instance.GetAttachedServer().Remote;
            }
            else
            {//如果不是在线状态，则直接填写默认值
                attachedServer.ServerId = -1;
                attachedServer.RemoteId = -1;
                attachedServer.ServerMtpcIp = "0.0.0.0";
                attachedServer.Remote = string.Empty;
            }
            //构建SmartReplay配置类
            ExportSmartReplayConfiguration smartReplayConfiguration = new ExportSmartReplayConfiguration()
            {
                TransitionDuration = SessionManager.Instance.GetCurrentTransitionDuration(),
                LoadToPgm = SessionManager.Instance.GetAutomaticLoadToPGM(),
                TransitionType = SessionManager.Instance.GetCurrentTransitionTypes()
            };
            //构建ClipGrid配置类
            ExportClipGridConfiguration clipGridConfiguration = new ExportClipGridConfiguration()
            {
                DefaultClipGridPage = SessionManager.Instance.GetDefaultClipGridPage(),
                DefaultClipGridBank = SessionManager.Instance.GetDefaultClipGridBank(),
                DefaultClipGridScrollBarPosition = SessionManager.Instance.GetDefaultClipGridScrollBarPosition(),
                DefaultClipGridServerId = SessionManager.Instance.GetDefaultClipGridServerId()
            };
            //导出配置对象赋值
            ExportConfigurationNode configuration = new ExportConfigurationNode()
            {
                OnlineMode = SessionManager.Instance.IsOnline(),
                AttachedServer = attachedServer,
                ClipDestination = SessionManager.Instance.GetClipDestination(),
                PlaylistDestination = SessionManager.Instance.GetPlstDestination(),
                DisplayServerName = SessionManager.Instance.GetDisplayServerName(),
                AddKwdOnClip = SessionManager.Instance.GetAddKwdOnClip(),
                AddKwdOnMark = SessionManager.Instance.GetAddKwdOnMark(),
                AutomaticArchive = SessionManager.Instance.GetAutomaticArchive(),
                DefaultResolution = SessionManager.Instance.GetDefaultResolution(),
                AutomaticLoadToPgm = SessionManager.Instance.GetAutomaticLoadToPGM(),
                AutoClipNaming = SessionManager.Instance.GetAutoClipNaming(),
                SmartReplayConfiguration = smartReplayConfiguration,
                PlayerConfiguration = BuildExportPlayerConfiguration(),
                ModeType = SessionManager.Instance.GetCurrentMode(),
                ClipGridConfiguration = clipGridConfiguration,
                SoftwarePlayerVisible = SessionManager.Instance.GetSoftwarePlayerEnabled()
            };
            return configuration;
        }

        private static ExportPlayerConfiguration BuildExportPlayerConfiguration()
        {
            ExportPlayerConfiguration exportPlayerConfiguration = new ExportPlayerConfiguration
            {
                LayoutConfigurations = new List<ExportLayoutConfiguration>()
            };

            // pageIndex follows the position of the page just added, so
            // LayoutConfigurations[pageIndex] below is the same object as
            // exportLayOutConfiguration.
            int pageIndex = 0;
            foreach (PlayerConfigurationPage page in PlayerConfigurationManager.Instance.GetCurrentCameraConfig().Pages)
            {
                ExportLayoutConfiguration exportLayOutConfiguration = new ExportLayoutConfiguration()
                {
                    PageDisplay = page.PageDisplay,
                    PageIndex = page.PageIndex,
                    CameraInfos = new List<ExportCameraInfo>(),
                    LayoutConfigTypes = page.ConfigType
                };
                // The page can be added before its cameras are filled in, because the list holds
                // the same object the inner loop then fills.
                exportPlayerConfiguration.LayoutConfigurations.Add(exportLayOutConfiguration);
                // Every camera slot in the page is exported in list order. On import, pages with
                // fewer than 16 slots are padded.
                foreach (PlayerConfigurationCameraInfo info in page.CameraInfo)
                {
                    // Only ids, index, page and zoom state are written. Names, IP, train id and
                    // enable state are rebuilt from the live server list on import.
                    ExportCameraInfo exportCameraInfo = new ExportCameraInfo()
                    {
                        ChannelID = info.ChannelID,
                        Index = info.Index,
                        IsZoomed = info.IsZoomed,
                        PageIndex = info.PageIndex,
                        ServerId = info.ServerID,
                        ZoomReference = info.ZoomRefrence
                    };
                    exportPlayerConfiguration.LayoutConfigurations[pageIndex].CameraInfos.Add(exportCameraInfo);
                }
                pageIndex++;
            }
            return exportPlayerConfiguration;
        }

        /// <summary>
        /// Save file
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="path"></param>
        private static void Save(ExportConfigurationNode configuration, string path)
        {
            // Failures are logged and then thrown on, so the caller knows the file was not
            // written.
            try
            {
                // ToXml serializes the node, and the StreamWriter then creates or overwrites the
                // file at path.
                string xml = configuration.ToXml<ExportConfigurationNode>();

                //写XML文件  
                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.Write(xml);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception wEx)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Critical, "ImportExportService::" + wEx.Message, wEx);
                throw;
            }
        }

        /// <summary>
        /// Reads XML from a file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        private static string Open(string path)
        {
            // A missing file throws here, and Import catches it and returns false.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            using (StreamReader sr = new StreamReader(path))
            {
                // Lines are joined with no separator, so the returned text has no line breaks.
                // This string is what Import deserializes.
                StringBuilder xml = new StringBuilder();
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    xml.Append(line);
                }
                return xml.ToString();
            }
        }

        /// <summary>
        /// Loads configuration from file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>Returns Exception object.</returns>
        public static bool Import(string fileName)
        {
            // Starts true. The validation handler clears it on any error or warning, and the catch
            // clears it on any exception.
            bool isValid = true;
            try
            {
                //打开需要解析的xml文件
                string xmlString = Open(fileName);
                //验证xml文件格式是否正常，如果格式不正常将放弃解析加载过程
                XDocument doc;
                // The file is parsed a second time, for validation. DTDs are prohibited and no
                // resolver is set, so a document with a DTD throws and nothing external is
                // fetched.
                using (XmlReader docReader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    doc = XDocument.Load(docReader);
                }
                //创建xml验证容器
                XmlSchemaSet schemas = new XmlSchemaSet();
                // The schema is loaded from the relative name ExportValidator.xsd. If it cannot be
                // loaded, the exception makes the import return false.
                schemas.Add(null, "ExportValidator.xsd");
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                // Because warnings are reported, a schema warning also reaches the handler and
                // rejects the file.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.Schemas = schemas;
                // With a handler set, validation problems are reported here instead of being
                // thrown, and reading continues, so every problem gets logged.
                settings.ValidationEventHandler += new ValidationEventHandler((object o, ValidationEventArgs s) =>
                {
                    LogWriter.Write(System.Diagnostics.TraceEventType.Error, "ImportExportService::" + s.Message);
                    isValid = false;
                });
                // Reading to the end is what drives the validation; the nodes themselves are
                // discarded.
                using (XmlReader r = XmlReader.Create(doc.CreateReader(), settings))
                {
                    while (r.Read()) ;
                }

                //如果是有效的，则执行解析操作
                if (isValid)
                {
                    // Deserializes from the text read by Open, not from the validated XDocument.
                    // Returning here means success never reaches the final return.
                    ImportToSession(xmlString.ToObjectFromXml<ExportConfigurationNode>());
                    return true;
                }
            }
            catch (Exception wEx)
            {
                // A failure inside ImportToSession also lands here, after LoadNewSession and any
                // setters already run have changed the session.
                LogWriter.Write(System.Diagnostics.TraceEventType.Error, "ImportExportService::" + wEx.Message+wEx.StackTrace);
                isValid = false;
            }
            // Reached only with isValid false, either from a validation problem or from the catch.
            return isValid;
        }

        /// <summary>
        /// 导入session配置
        /// </summary>
        /// <param name="configuration"></param>
        private static void ImportToSession(ExportConfigurationNode configuration)
        {
            //新建一个session解析出来的信息
            SessionManager.Instance.LoadNewSession(false);
            //设置在线属性
            SessionManager.Instance.SetOnLine(configuration.OnlineMode);
            //如果是在线，则可以恢复Server 信息
            if (configuration.OnlineMode)
            {
                //Server
                Server attachedServer =
                    ServerManager.UiServerCollection.FirstOrDefault(s => s.ServerId == configuration.AttachedServer.ServerId);

                //rejreview是离线的，所以，如果在server列表里没有匹配到，应该可以按照离线方式打开，将默认值设为空
                if (attachedServer != null)
                {
                    // The server id, IP and name come from the matching live server, while the
                    // remote id and remote name come from the file.
                    ConfigFileRootServerConnSettingAttachedServer info = new ConfigFileRootServerConnSettingAttachedServer()
                    {
                        ServerID = (int)attachedServer.ServerId,
                        ServerMtpcIp = attachedServer.ServerMtpcIp,
                        ServerName = attachedServer.ServerName,
                        RemoteID = configuration.AttachedServer.RemoteId,
                        Remote = configuration.AttachedServer.Remote
                    };

                    // When no live server has the saved id, no attached server is set on the new
                    // session.
                    SessionManager.Instance.SetAttachedServer(info);
                }

                //SimpleSettings
                SessionManager.Instance.SetClipDestination(configuration.ClipDestination);
                // The rest of this block runs only in online mode, so an offline file's values for
                // these settings are ignored.
                SessionManager.Instance.SetPlstDestination(configuration.PlaylistDestination);

                //SmartReplay
                SessionManager.Instance.SetTransitionDuration(configuration.SmartReplayConfiguration.TransitionDuration);
                // If the file has no SmartReplayConfiguration element, the property is null and
                // this line throws, which Import reports as false.
                SessionManager.Instance.SetTransitionTypes(configuration.SmartReplayConfiguration.TransitionType);
                // Load-to-PGM is taken from the top-level AutomaticLoadToPgm, not from
                // SmartReplayConfiguration.LoadToPgm.
                SessionManager.Instance.SetAutomaticLoadToPGM(configuration.AutomaticLoadToPgm);

                SessionManager.Instance.SetAutomaticArchive(configuration.AutomaticArchive);
                SessionManager.Instance.SetAutoClipNaming(configuration.AutoClipNaming);

                SessionManager.Instance.SetAddKwdOnClip(configuration.AddKwdOnClip);
                SessionManager.Instance.SetAddKwdOnMark(configuration.AddKwdOnMark);

                //clip grid
                SessionManager.Instance.SetDefaultClipGridPage(configuration.ClipGridConfiguration.DefaultClipGridPage);
                // The clip grid values likewise need the ClipGridConfiguration element in an
                // online file.
                SessionManager.Instance.SetDefaultClipGridBank(configuration.ClipGridConfiguration.DefaultClipGridBank);
                SessionManager.Instance.SetDefaultCipGridScrollBarPosition(
                    configuration.ClipGridConfiguration.DefaultClipGridScrollBarPosition);
                SessionManager.Instance.SetDefaultClipGridServerId(configuration.ClipGridConfiguration.DefaultClipGridServerId);

            }
            //脱机也生效的设置
            SessionManager.Instance.SetDefaultResolution(configuration.DefaultResolution);
            // If the file lacks DefaultResolution or SoftwarePlayerVisible, the node's constructor
            // defaults "LoRes" and false are applied.
            SessionManager.Instance.SetSoftwarePlayerEnabled(configuration.SoftwarePlayerVisible);

            //模式
            SessionManager.Instance.SetCurrentMode(configuration.ModeType);

            //是否上server名称
            SessionManager.Instance.SetDisplayServerName(configuration.DisplayServerName);
            //播放器信息
            SessionManager.Instance.PlayerConfigurationImported = BuildPlayerConfiguration(configuration.PlayerConfiguration);
        }

        /// <summary>
        /// Build playerConfiguration
        /// </summary>
        /// <param name="playerConfiguration"></param>
        /// <returns></returns>
        private static PlayerConfiguration BuildPlayerConfiguration(ExportPlayerConfiguration playerConfiguration)
        {
            // Rebuilds live page objects from the file. Each camera's server and channel are
            // looked up in ServerManager.UiServerCollection, and a camera whose server or channel
            // is not found is kept but disabled. Each page is padded to 16 slots.
            PlayerConfiguration configuration = new PlayerConfiguration();
            //解析播放器信息
            foreach (ExportLayoutConfiguration parsedPage in playerConfiguration.LayoutConfigurations)
            {
                PlayerConfigurationPage page = new PlayerConfigurationPage()
                {
                    ConfigType = parsedPage.LayoutConfigTypes,
                    PageDisplay = parsedPage.PageDisplay,
                    PageIndex = parsedPage.PageIndex
                };
                // Counts the parsed cameras so that padding starts right after them.
                int index = 0;
                //解析具体界面的具体摄像机信息
                foreach (ExportCameraInfo parsedInnerCameraInfo in parsedPage.CameraInfos)
                {
                    //服务器信息问题处理
                    PlayerConfigurationCameraInfo cameraInfo = new PlayerConfigurationCameraInfo();
                    // cameraInfo.ServerID keeps the saved id even when the local serverId is later
                    // reset to 0, so a disabled camera still records its saved server.
                    int serverId = parsedInnerCameraInfo.ServerId;
                    cameraInfo.ServerID = serverId;
                    // Id 0 means an empty slot: no lookup is done, ChannelID is not set from the
                    // file, and the camera ends up disabled.
                    if (serverId != 0)
                    {
                        #region 通过blacklistserverinfo查到的serverinfo解析
                        Server server4Xml =
                            ServerManager.UiServerCollection.FirstOrDefault(
                                s => s.ServerId == serverId);
                        if (server4Xml != null)
                        {
                            // The saved ChannelID is narrowed to a byte for the lookup.
                            ChannelInfo channelInfo = server4Xml.GetChannel((byte)parsedInnerCameraInfo.ChannelID);

                            cameraInfo.ServerIP = server4Xml.ServerIp;
                            cameraInfo.ServerName = server4Xml.ServerName;
                            //通道解析问题处理
                            if (channelInfo != null)
                            {
                                cameraInfo.ChannelName = channelInfo.Name;
                                cameraInfo.TrainID = channelInfo.TrainId;
                                // On a match, the channel id, name and train id all come from the
                                // live channel.
                                cameraInfo.ChannelID = channelInfo.ChId;
                            }
                            else
                            {
                                //通道解析问题处理，如果解析时问题，则设置该摄像机为无效摄像机
                                serverId = 0;
                                // An unknown channel disables the camera but keeps the saved
                                // channel id. A server id missing from the list does the same.
                                cameraInfo.ChannelID = parsedInnerCameraInfo.ChannelID;
                            }
                        }
                        else
                        {
                            // For example, a saved server 5 that is not in the list gives serverId
                            // 0. The camera is then disabled and disconnected but keeps its
                            // channel id and ServerID 5.
                            serverId = 0;
                            cameraInfo.ChannelID = parsedInnerCameraInfo.ChannelID;
                        }
                        #endregion
                    }

                    //全局型
                    cameraInfo.Disconnected = serverId > 0 ? false : true;
                    // Only a positive serverId after the lookups enables the camera. Zero,
                    // negative ids and failed lookups all give Enable false and Disconnected true.
                    cameraInfo.Enable = serverId > 0 ? true : false;
                    cameraInfo.Index = parsedInnerCameraInfo.Index;
                    cameraInfo.IsZoomed = parsedInnerCameraInfo.IsZoomed;
                    cameraInfo.ZoomRefrence = parsedInnerCameraInfo.ZoomReference;
                    // A new GUID is made on every import, so identities differ between imports of
                    // the same file.
                    cameraInfo.Indentity = Guid.NewGuid().ToString();

                    //摄像机添加
                    page.CameraInfo.Add(cameraInfo);
                    index++;
                }

                // Adds this page's enabled cameras to a total kept across all pages.
                configuration.EnableNum += page.CameraInfo.Count(c => c.Enable == true);
                //如果界面信息不满，则自动追加为无效界面信息
                for (int i = index; i < 16; i++)
                {
                    // For example, 3 parsed cameras leave index at 3, so placeholders for slots 3
                    // to 15 are added, 16 in all. A page with 16 or more parsed cameras gets none.
                    page.CameraInfo.Add(PlayerConfigurationInfo.CreateNewInstance((int)parsedPage.PageIndex, i));
                }
                //界面添加
                configuration.Pages.Add(page);
            }

            return configuration;
        }

    }
}
