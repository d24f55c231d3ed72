/*
 * Keeps the application's persisted settings as one SessionRoot tree in _sessionRoot, writes it as
 * XML through IOHelper, and coordinates the player-configuration, storyboard and timeline sessions
 * when a session is created, loaded or saved. Startup goes through LoadLastSession, which reads
 * and deserialises the file and then loads the companion sessions in a fixed order. A missing,
 * empty or unreadable file is replaced by a default tree that is written at once. Getters and
 * setters read and change fields of that tree. Some setters save immediately, while others,
 * including the preview-player updates and the plain Set methods, change only memory until
 * FlushSession or another saving call. Most public members are Synchronized and so share the
 * instance lock, but several, such as the preview-player accessors and LoadConfigFile, do not.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using Lib.Base.Extensions;
using Lib.Base.Utils;
using Lib.Common.Time;
using Lib.LinXApi;
using MCRTimeline.Services;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel.Message;
using LoadToPGM = MultiCameraReview.Core.Helper.LoadToPGM;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// 会话管理
    /// </summary>
    [FileRefrence("Config\\MCR.ConfigFile.cfg")]
    [FileDependency("Config\\MCR.TimeLineSession.rcfg",
        "Config\\MCR.StoryBoradSession.rcfg",
        "Config\\MCR.PlayerConfig.rcfg")]
    public class SessionManager : ISessionManager
    {
        #region Fields

        /// <summary>
        /// Root of the in-memory settings tree, null until a session is created or loaded. It is
        /// volatile, so readers that do not take the instance lock, such as the preview-player
        /// accessors, see the latest assigned tree.
        /// </summary>
        private volatile SessionRoot _sessionRoot;

        #endregion

        #region Constructors

        /// <summary>
        /// Hands this instance to IOHelper.Backup. No session is loaded here, so _sessionRoot stays
        /// null until LoadLastSession, LoadNewSession or LoadConfigFile runs.
        /// </summary>
        public SessionManager()
        {
            IOHelper.Backup(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The IOHelper file calls in this class (Exists, ReadFile, WriteToFile,
        /// PreparePathDirctory, CreateFileTime) receive this static value rather than this, so it
        /// must be assigned before any load, save or file query.
        /// </summary>
        public static ISessionManager Instance { get; set; }

        public PlayerConfiguration PlayerConfigurationImported { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Persists the current tree and, once the application is running, the companion sessions.
        /// This is how changes made by the non-saving Set and preview-player methods reach disk.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void FlushSession()
        {
            Save();
        }

        /// <summary>
        /// Reports false when the session or its Setting node is missing, so callers get a disabled
        /// value before any session exists. Like the other preview-player accessors, it does not
        /// take the instance lock.
        /// </summary>
        public bool GetPreviewPlayerEnabled()
        {
            return !SettingIsNull() && _sessionRoot.Setting.PreviewPlayerEnabled;
        }

        public bool GetPreviewPlayerFullScreenEnabled()
        {
            return !SettingIsNull() && _sessionRoot.Setting.PreviewPlayerFullScreenEnabled;
        }

        /// <summary>
        /// Returns 0.0 when no Setting node exists. The height, left and top getters below use the
        /// same fallback.
        /// </summary>
        public double GetPreviewPlayerLastWidth()
        {
            if (!SettingIsNull())
            {
                return _sessionRoot.Setting.PreviewPlayerLastWidth;
            }

            return 0.0;
        }

        public double GetPreviewPlayerLastHeight()
        {
            if (!SettingIsNull())
            {
                return _sessionRoot.Setting.PreviewPlayerLastHeight;
            }

            return 0.0;
        }

        public double GetPreviewPlayerLastLeftPosition()
        {
            if (!SettingIsNull())
            {
                return _sessionRoot.Setting.PreviewPlayerLastLeftPosition;
            }

            return 0.0;
        }

        public double GetPreviewPlayerLastTopPosition()
        {
            if (!SettingIsNull())
            {
                return _sessionRoot.Setting.PreviewPlayerLastTopPosition;
            }

            return 0.0;
        }

        /// <summary>
        /// Changes memory only, and the value reaches disk at the next Save. The call is silently
        /// ignored when no Setting node exists.
        /// </summary>
        public void UpdatePreviewPlayerEnabled(bool value)
        {
            if (SettingIsNull())
            {
                return;
            }

            _sessionRoot.Setting.PreviewPlayerEnabled = value;
        }

        /// <summary>
        /// NaN is rejected, so a missing measurement leaves the previously stored width in place.
        /// The height, left and top updates below use the same guard.
        /// </summary>
        public void UpdatePreviewPlayerLastWidth(double width)
        {
            if (SettingIsNull() || double.IsNaN(width))
            {
                return;
            }

            _sessionRoot.Setting.PreviewPlayerLastWidth = width;
        }

        public void UpdatePreviewPlayerLastHeight(double height)
        {
            if (SettingIsNull() || double.IsNaN(height))
            {
                return;
            }

            _sessionRoot.Setting.PreviewPlayerLastHeight = height;
        }

        public void UpdatePreviewPlayerLastLeftPosition(double leftPosition)
        {
            if (SettingIsNull() || double.IsNaN(leftPosition))
            {
                return;
            }

            _sessionRoot.Setting.PreviewPlayerLastLeftPosition = leftPosition;
        }

        public void UpdatePreviewPlayerLastTopPosition(double topPosition)
        {
            if (SettingIsNull() || double.IsNaN(topPosition))
            {
                return;
            }

            _sessionRoot.Setting.PreviewPlayerLastTopPosition = topPosition;
        }

        public void UpdatePreviewPlayerFullScreenEnabled(bool value)
        {
            if (SettingIsNull())
            {
                return;
            }

            _sessionRoot.Setting.PreviewPlayerFullScreenEnabled = value;
        }

        /// <summary>
        /// Derives a zero-based remote index from the attached server's Remote text. The only check
        /// is that the text contains "Remote" somewhere, and the digit is then read at index 7. For
        /// "Remote 3", index 7 is '3', so the result is 3 - 1 = 2. Text shorter than eight
        /// characters, or a non-digit at that index, makes Substring or uint.Parse throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public uint GetAttachedRemote()
        {
            ConfigFileRootServerConnSettingAttachedServer daServer = GetAttachedServer();

            if (daServer != null && daServer.Remote != null && -1 != daServer.Remote.IndexOf("Remote", StringComparison.Ordinal))
            {
                uint uiRetID = uint.Parse(daServer.Remote.Substring(7, 1)) - 1;
                return uiRetID;
            }

            // With no usable attached remote, the result is uint.MaxValue shifted right by 8,
            // which is 0x00FFFFFF (16777215).
            return uint.MaxValue >> 8;
        }

        /// <summary>
        /// If no session exists yet, LoadNewSession(false) builds, installs and saves a default
        /// tree instead of reading the file, so the result is then the default entry with ServerID
        /// 0. The ?. covers only _sessionRoot; Setting and ServerConnSetting are dereferenced
        /// directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ConfigFileRootServerConnSettingAttachedServer GetAttachedServer()
        {
            if (_sessionRoot == null)
            {
                LoadNewSession(false);
            }

            return _sessionRoot?.Setting.ServerConnSetting.AttachedServer;
        }

        /// <summary>
        /// Uses the same lazy default creation as GetAttachedServer, and a default tree carries
        /// Page 7, Bank 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ConfigFileRootServerConnSettingClipDestination GetClipDestination()
        {
            if (_sessionRoot == null)
            {
                LoadNewSession(false);
            }

            return _sessionRoot?.Setting.ServerConnSetting.ClipDestination;
        }

        /// <summary>
        /// Flags are checked in a fixed priority: StandAlone, HighLight, RePlay, then SyncReplay,
        /// and the first Valid one wins. If no flag is Valid, or no session exists, Standalone is
        /// returned. Unlike the destination getters, this method does not create a session.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ModeType GetCurrentMode()
        {
            var mode = ModeType.Standalone;

            if (_sessionRoot == null)
            {
                return mode;
            }

            if (_sessionRoot.Setting.ModeSetting.StandAlone.Valid)
            {
                mode = ModeType.Standalone;
            }
            else if (_sessionRoot.Setting.ModeSetting.HighLight.Valid)
            {
                mode = ModeType.HighLight;
            }
            else if (_sessionRoot.Setting.ModeSetting.RePlay.Valid)
            {
                mode = ModeType.RePlay;
            }
            else if (_sessionRoot.Setting.ModeSetting.SyncReplay.Valid)
            {
                mode = ModeType.SyncReplay;
            }
            return mode;
        }

        /// <summary>
        /// Uses the same lazy default creation as GetAttachedServer, and a default tree carries
        /// Page 7, Bank 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ConfigFileRootServerConnSettingPlayListDestination GetPlstDestination()
        {
            if (_sessionRoot == null)
            {
                LoadNewSession(false);
            }

            return _sessionRoot?.Setting.ServerConnSetting.PlayListDestination;
        }

        /// <summary>
        /// Replaces the current tree with defaults and writes it through CreateNewSession. With
        /// isGetChanelInfo true, it also has the player configuration build its basket and reloads
        /// the storyboard database. The destination getters pass false and so skip that step.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void LoadNewSession(bool isGetChanelInfo)
        {
            CreateNewSession();

            if (isGetChanelInfo)
            {
                PlayerConfigurationManager.Instance.BuildConfigurateBasket();
                StoryBoardDataBase.LoadSession();
            }
        }

        /// <summary>
        /// This is the startup path: it reads the file into _sessionRoot, falling back to defaults,
        /// and then loads the companion sessions from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool LoadLastSession()
        {
            LoadConfigFile();

            return SetLastSession();
        }

        /// <summary>
        /// Replaces _sessionRoot without taking the instance lock. Inside this class it is reached
        /// from LoadLastSession, which holds the lock, and from ExistAttachedServer, which does
        /// not.
        /// </summary>
        public void LoadConfigFile()
        {
            // A missing file is first created with defaults. Execution then falls through and
            // reads that just-written file back, so the final tree comes from deserialised XML in
            // either case.
            if (!IOHelper.Exists(Instance))
            {
                LogWriter.Write(TraceEventType.Information, "SessionManager:::LoadConfigFile ConfigFile is not Exists");
                CreateNewSession();
            }

            string configContent = IOHelper.ReadFile(Instance);
            if (configContent != null)
            {
                try
                {
                    // Deserialisation replaces the whole tree, so any in-memory changes not yet
                    // saved are discarded.
                    _sessionRoot = configContent.ToObjectFromXml<SessionRoot>();
                    if (_sessionRoot == null)
                    {
                        LogWriter.Write(TraceEventType.Information, "SessionManager:::LoadConfigFile Deserialize SessionRoot is null");
                        CreateNewSession();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is reported as Critical. If ThrowException returns, a default
                    // session is created and saved over the unreadable file.
                    LogWriter.Write(TraceEventType.Information, "SessionManager:::LoadConfigFile Deserialize SessionRoot Exception:", ex);
                    ExceptionHandler.ThrowException(ex, ExceptionType.Critical);
                    CreateNewSession();
                }
            }
            else
            {
                LogWriter.Write(TraceEventType.Information, "SessionManager:::LoadConfigFile File content is null");
                CreateNewSession();
            }
        }

        /// <summary>
        /// Loads the companion sessions in dependency order and then tells ServerManager which
        /// server is attached. Any exception goes to ExceptionHandler as Critical, including one
        /// raised when the attached server entry is null at the ServerID read. If that handler
        /// returns, the method still returns true, so true is returned whenever the method returns
        /// normally.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool SetLastSession()
        {
            try
            {
                //1.must first called the follow method in sequence
                PlayerConfigurationManager.Instance.LoadLastSession();
                StoryBoardDataBase.LoadSession();

                //2.must be called after PlayerConfiguration load session
                TimeLineSession.Instance.LoadSession();

                // This step runs last because it reads the attached server from the tree that was
                // just loaded, casting its ServerID to uint.
                ServerManager.SetAttachedserverid((uint)GetAttachedServer().ServerID);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex, ExceptionType.Critical);
            }
            return true;
        }

        /// <summary>
        /// Rereads the config file first, so in-memory changes not yet saved are replaced by the
        /// file's content. The result is true only when an attached server entry exists and
        /// ServerManager knows a server with its ID. The default entry has ServerID 0.
        /// </summary>
        public bool ExistAttachedServer()
        {
            LoadConfigFile();
            ConfigFileRootServerConnSettingAttachedServer stAttachedServer = GetAttachedServer();
            return stAttachedServer != null && ServerManager.GetServer((uint)stAttachedServer.ServerID) != null;
        }

        /// <summary>
        /// Blanks the attached server entry in memory without saving and without telling
        /// ServerManager. It does not take the lock and expects _sessionRoot, Setting and
        /// ServerConnSetting to be present.
        /// </summary>
        public void ClearAttachedServer()
        {
            ConfigFileRootServerConnSettingAttachedServer stAttachedServer = _sessionRoot.Setting.ServerConnSetting.AttachedServer;
            if (stAttachedServer != null)
            {
                stAttachedServer.ServerID = 0;
                stAttachedServer.ServerName = "";
                stAttachedServer.Remote = "";
            }
        }

        /// <summary>
        /// Maps the OnLine flag to a ServerMode and needs a loaded session, because _sessionRoot is
        /// dereferenced without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ServerMode ModeStatus()
        {
            return _sessionRoot.Setting.OnLine ? ServerMode.OnLine : ServerMode.OffLine;
        }

        /// <summary>
        /// Writes this session's XML first. The companion sessions are saved only once
        /// RealTimeApplicationState has reached Running. A Save made in an earlier state, such as
        /// one triggered by CreateNewSession, writes only this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void Save()
        {
            WriteAllText(_sessionRoot.ToXml());

            if (ApplicationSession.RealTimeApplicationState < ApplicationState.Running)
            {
                return;
            }
            PlayerConfigurationManager.Instance.Save(false);
            StoryBoardSession.Instance.Save();
            TimeLineSession.Instance.Save();
        }

        /// <summary>
        /// Silently returns when no session exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetAttachedServer(ConfigFileRootServerConnSettingAttachedServer stServer)
        {
            if (_sessionRoot == null)
            {
                return;
            }

            // ServerManager is told about the new server only when its ID differs from the stored
            // one. The comparison has to happen before the stored ID is overwritten, since it
            // reads that value.
            if (_sessionRoot.Setting.ServerConnSetting.AttachedServer.ServerID != stServer.ServerID)
            {
                // update GlobalServerInfo object
                ServerManager.SetAttachedserverid((uint)stServer.ServerID);
            }

            // Four fields are copied from stServer. ServerName is not copied; it is rebuilt from
            // ServerManager's record below.
            _sessionRoot.Setting.ServerConnSetting.AttachedServer.Remote = stServer.Remote;
            _sessionRoot.Setting.ServerConnSetting.AttachedServer.RemoteID = stServer.RemoteID;
            _sessionRoot.Setting.ServerConnSetting.AttachedServer.ServerID = stServer.ServerID;
            _sessionRoot.Setting.ServerConnSetting.AttachedServer.ServerMtpcIp = stServer.ServerMtpcIp;

            Server server = ServerManager.GetServer((uint)stServer.ServerID);

            // If ServerManager has no server with that ID, the previous ServerName stays in place
            // next to the new ID.
            if (server != null)
            {
                _sessionRoot.Setting.ServerConnSetting.AttachedServer.ServerName = server.BuildServerName();
            }
            Save();
        }

        /// <summary>
        /// Forwards to the server that ServerManager reports as attached, and does nothing when
        /// there is none. Session state is not read or changed.
        /// </summary>
        public void UpdateControlledChannelConfiguration()
        {
            Server server = ServerManager.GetCurrentAttachedServer();
            if (server != null)
            {
                server.UpdateControlledChannelConfiguration();
            }
        }

        /// <summary>
        /// The request is logged before the null check, so it is logged even when it is then
        /// ignored. Only Page and Bank are copied, after which the file is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetClipDestination(ConfigFileRootServerConnSettingClipDestination stclipdes)
        {
            LogWriter.Write(TraceEventType.Information, "SessionManager:::SetClipDestination Page:{0}, Bank:{1}",
                stclipdes.Page, stclipdes.Bank);

            if (ClipDestinationIsNull())
            {
                return;
            }

            _sessionRoot.Setting.ServerConnSetting.ClipDestination.Page = stclipdes.Page;
            _sessionRoot.Setting.ServerConnSetting.ClipDestination.Bank = stclipdes.Bank;

            Save();
        }

        /// <summary>
        /// Installs a fresh AutoClipTemplate with Content "Recorder name". IsCustom keeps whatever
        /// the parameterless constructor gives it, and the log shows that value. This method does
        /// not save; the saving calls that follow in RestoreDestination do.
        /// </summary>
        private void SetDefaultAutoNaming()
        {
            if (SettingIsNull())
            {
                return;
            }

            var clipNaming = new AutoClipTemplate { Content = "Recorder name" };
            _sessionRoot.Setting.AutoClipNaming = clipNaming;
            LogWriter.Write(TraceEventType.Information, "SessionManager:::SetDefaultAutoNaming Content:{0} IsCustom:{1}",
                clipNaming.Content, clipNaming.IsCustom);
        }

        /// <summary>
        /// ResetAllStatus clears all four Valid flags before SetSelectMode sets one, so each of the
        /// four enum values leaves exactly one flag set. Any other value leaves every flag clear,
        /// which GetCurrentMode reports as Standalone. The tree is saved before
        /// ModeTypeChangedMessage is sent, so the mode is already persisted when listeners run.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetCurrentMode(ModeType mode)
        {
            ResetAllStatus();
            SetSelectMode(mode);
            Save();
            NotifyOtherComponents(mode);
        }

        /// <summary>
        /// Going online forces RePlay as the only valid mode, and going offline forces StandAlone,
        /// overwriting whatever mode was selected. Unlike SetCurrentMode, no ModeTypeChangedMessage
        /// is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetOnLine(bool bOnLine)
        {
            _sessionRoot.Setting.OnLine = bOnLine;
            if (bOnLine)
            {
                _sessionRoot.Setting.ModeSetting.RePlay.Valid = true;
                _sessionRoot.Setting.ModeSetting.HighLight.Valid = false;
                _sessionRoot.Setting.ModeSetting.SyncReplay.Valid = false;
                _sessionRoot.Setting.ModeSetting.StandAlone.Valid = false;
            }
            else
            {
                _sessionRoot.Setting.ModeSetting.StandAlone.Valid = true;
                _sessionRoot.Setting.ModeSetting.RePlay.Valid = false;
                _sessionRoot.Setting.ModeSetting.HighLight.Valid = false;
                _sessionRoot.Setting.ModeSetting.SyncReplay.Valid = false;
            }
            Save();
        }

        /// <summary>
        /// Reads the flag without the instance lock and needs a loaded session.
        /// </summary>
        public bool IsOnline()
        {
            return _sessionRoot.Setting.OnLine;
        }

        /// <summary>
        /// Only Page is taken from the argument, and Bank is always stored as 0. For example,
        /// RestoreDestination passes Bank 1, Page 7, and the stored result is Page 7, Bank 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetPlstDestination(ConfigFileRootServerConnSettingPlayListDestination stplstdes)
        {
            LogWriter.Write(TraceEventType.Information, "SessionManager:::SetPlstDestination Page:{0}", stplstdes.Page);

            if (PlayListDestinationIsNull())
            {
                return;
            }

            _sessionRoot.Setting.ServerConnSetting.PlayListDestination.Page = stplstdes.Page;
            _sessionRoot.Setting.ServerConnSetting.PlayListDestination.Bank = 0;

            Save();
        }

        /// <summary>
        /// Changes memory only, so the value reaches disk at the next Save.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetTransitionTypes(TransitionTypes transitionTypes)
        {
            _sessionRoot.Setting.TransitionConfig.TransitionTypesConfig = transitionTypes;

        }

        /// <summary>
        /// Changes memory only. The value is logged as seconds:frames and written at the next Save.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetTransitionDuration(TransitionDuration timeCode)
        {
            _sessionRoot.Setting.TransitionConfig.TransitionDuration = timeCode;
            LogWriter.Write(TraceEventType.Information, "SessionManager:::SetTransitionDuration {0}:{1}", timeCode.Second, timeCode.Frame);

        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TransitionTypes GetCurrentTransitionTypes()
        {
            return _sessionRoot.Setting.TransitionConfig.TransitionTypesConfig;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TransitionDuration GetCurrentTransitionDuration()
        {
            return _sessionRoot.Setting.TransitionConfig.TransitionDuration;
        }

        /// <summary>
        /// Returns the transition node itself. The two getters above read fields of this node and,
        /// like this one, need a loaded session.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public SyncReplayModeTransitionConfig GetCurrentTransitionConfig()
        {
            return _sessionRoot.Setting.TransitionConfig;
        }

        /// <summary>
        /// Converts the stored transition duration into a field count at the attached server's
        /// standard. ServerManager fills a ServerStandardInfo, and its timecode standard supplies
        /// the frame rate. A TimeCodeSpan of 0 hours, 0 minutes, Second seconds and Frame frames
        /// then gives TotalFields, which is narrowed to ushort. The default duration is 0 seconds
        /// and 10 frames.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ushort TransitionVideoFxDur()
        {
            //Duration
            TransitionDuration timeCode = GetCurrentTransitionDuration();

            ServerStandardInfo serverStandardInfo = new ServerStandardInfo();
            ServerManager.GetServerStandardType(ref serverStandardInfo);

            var tscCode = new TimeCodeSpan(0, 0, timeCode.Second, timeCode.Frame, false, serverStandardInfo.TimeCodeStandard_E.ToFrameRate());
            return (ushort)tscCode.TotalFields;
        }

        /// <summary>
        /// Resets clip naming, then sets the clip and playlist destinations to Page 7.
        /// SetDefaultAutoNaming does not save, but SetClipDestination does when its node exists, so
        /// the naming reset reaches disk with it. SetPlstDestination then saves again and stores
        /// Bank 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RestoreDestination()
        {
            SetDefaultAutoNaming();
            SetClipDestination(new ConfigFileRootServerConnSettingClipDestination { Bank = 1, Page = 7 });
            SetPlstDestination(new ConfigFileRootServerConnSettingPlayListDestination { Bank = 1, Page = 7 });
        }

        /// <summary>
        /// Saves immediately, unlike SetDisplayServerName, which only changes memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateDisplayServerName(bool value)
        {
            _sessionRoot.Setting.DisplayServerName = value;
            Save();
            LogWriter.Write(TraceEventType.Information, "SessionManager::UpdateAddKwdOnClip {0}", value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool GetDisplayServerName()
        {
            // With no session this reports true, matching the default DisplayServerName of a new
            // session. The keyword getters below report false in that case, matching their
            // defaults.
            return _sessionRoot == null || _sessionRoot.Setting.DisplayServerName;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAddKwdOnClip(bool addKwdOnClip)
        {
            _sessionRoot.Setting.AddKwdOnClip = addKwdOnClip;
            Save();
            LogWriter.Write(TraceEventType.Information, "SessionManager::UpdateAddKwdOnClip {0}", addKwdOnClip);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool GetAddKwdOnClip()
        {
            return _sessionRoot != null && _sessionRoot.Setting.AddKwdOnClip;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAddKwdOnMark(bool addKwdOnMark)
        {
            _sessionRoot.Setting.AddKwdOnMark = addKwdOnMark;
            Save();
            LogWriter.Write(TraceEventType.Information, "SessionManager::UpdateAddKwdOnMark {0}", addKwdOnMark);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool GetAddKwdOnMark()
        {
            return _sessionRoot != null && _sessionRoot.Setting.AddKwdOnMark;
        }

        /// <summary>
        /// When no session or no template exists, a new default template is returned but not
        /// stored. Each such call therefore yields a separate object, and edits made to it are not
        /// kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public AutoClipTemplate GetAutoClipNaming()
        {
            return _sessionRoot == null || _sessionRoot.Setting.AutoClipNaming == null ?
                new AutoClipTemplate(false) { Content = "Recorder name" } : _sessionRoot.Setting.AutoClipNaming;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateAutoClipNaming(AutoClipTemplate clipNaming)
        {
            _sessionRoot.Setting.AutoClipNaming = clipNaming;
            Save();
            LogWriter.Write(TraceEventType.Information, "SessionManager::UpdateAutoClipNaming {0}, IsCustom {1}",
                clipNaming.Content, clipNaming.IsCustom);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateDefaultResolution(string defaultResolution)
        {
            _sessionRoot.Setting.DefaultResolution = defaultResolution;
            Save();
            LogWriter.Write(TraceEventType.Information, "SessionManager::DefaultResolution {0}", defaultResolution);
        }

        /// <summary>
        /// Ignored when the SyncReplay node or any node above it is missing; otherwise the value is
        /// stored and saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateLoadToPGM(LoadToPGM value)
        {
            if (SyncReplayIsNull())
            {
                return;
            }

            _sessionRoot.Setting.ModeSetting.SyncReplay.LoadToPGM = value;
            Save();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public LoadToPGM GetAutomaticLoadToPGM()
        {
            // Falls back to LoadToPGM.Play when the SyncReplay node or any node above it is
            // missing.
            return SyncReplayIsNull() ? LoadToPGM.Play : _sessionRoot.Setting.ModeSetting.SyncReplay.LoadToPGM;
        }

        /// <summary>
        /// This getter and the default-clip-grid getters below dereference the tree without checks,
        /// so they need a loaded session.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool GetAutomaticArchive()
        {
            return _sessionRoot.Setting.AutomaticArchive;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string GetDefaultResolution()
        {
            return _sessionRoot.Setting.DefaultResolution;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public byte GetDefaultClipGridPage()
        {
            return _sessionRoot.Setting.DefaultClipGridPage;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public byte GetDefaultClipGridBank()
        {
            return _sessionRoot.Setting.DefaultClipGridBank;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public uint GetDefaultClipGridServerId()
        {
            return _sessionRoot.Setting.DefaultClipGridServerId;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public double GetDefaultClipGridScrollBarPosition()
        {
            return _sessionRoot.Setting.DefaultClipGridScrollBarPosition;
        }

        /// <summary>
        /// True only when the flag is set and the current mode is HighLight or SyncReplay. In
        /// Standalone or RePlay the result is false regardless of the stored flag, which new
        /// sessions set to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool GetSoftwarePlayerEnabled()
        {
            var mode = GetCurrentMode();

            return _sessionRoot.Setting.SoftwarePlayerEnabled &&
                   (mode == ModeType.HighLight || mode == ModeType.SyncReplay);
        }

        /// <summary>
        /// Stores the flag in memory without saving and sends SoftwarePlayerEnabledChanged on the
        /// default MVVM Light messenger. Because Send delivers to registered recipients
        /// synchronously, they run while the instance lock is held.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetSoftwarePlayerEnabled(bool value)
        {
            _sessionRoot.Setting.SoftwarePlayerEnabled = value;

            Messenger.Default.Send(new SoftwarePlayerEnabledChanged(value));
        }

        /// <summary>
        /// From here through SetDefaultCipGridScrollBarPosition, the setters change memory only,
        /// and the values reach disk at the next Save or FlushSession.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetAutomaticArchive(bool value)
        {
            _sessionRoot.Setting.AutomaticArchive = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetDefaultResolution(string value)
        {
            _sessionRoot.Setting.DefaultResolution = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetAutoClipNaming(AutoClipTemplate value)
        {
            if (_sessionRoot == null)
            {
                return;
            }

            _sessionRoot.Setting.AutoClipNaming = value;
        }

        /// <summary>
        /// Only _sessionRoot is null-checked here. UpdateLoadToPGM also checks Setting, ModeSetting
        /// and SyncReplay.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetAutomaticLoadToPGM(LoadToPGM value)
        {
            if (_sessionRoot == null)
            {
                return;
            }

            _sessionRoot.Setting.ModeSetting.SyncReplay.LoadToPGM = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetAddKwdOnMark(bool value)
        {
            _sessionRoot.Setting.AddKwdOnMark = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetAddKwdOnClip(bool value)
        {
            _sessionRoot.Setting.AddKwdOnClip = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetDisplayServerName(bool value)
        {
            _sessionRoot.Setting.DisplayServerName = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetDefaultClipGridBank(byte value)
        {
            _sessionRoot.Setting.DefaultClipGridBank = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetDefaultClipGridPage(byte value)
        {
            _sessionRoot.Setting.DefaultClipGridPage = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetDefaultClipGridServerId(uint value)
        {
            _sessionRoot.Setting.DefaultClipGridServerId = value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetDefaultCipGridScrollBarPosition(double value)
        {
            _sessionRoot.Setting.DefaultClipGridScrollBarPosition = value;
        }

        /// <summary>
        /// Returns true when IOHelper.Exists reports false for the file of Instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool Exist()
        {
            return !IOHelper.Exists(Instance);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string CreateSessionFileTime()
        {
            // Delegates to IOHelper.CreateFileTime for Instance, and the returned text is whatever
            // that helper produces.
            return IOHelper.CreateFileTime(Instance);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes sure the target directory exists, installs a default tree and resets the companion
        /// sessions, then writes the tree. Any previous tree is discarded.
        /// </summary>
        private void CreateNewSession()
        {
            ReadyDirectory();

            SetDefaultSession();

            Save();
        }

        /// <summary>
        /// Builds a fresh node on each call. The defaults are: offline, with StandAlone as the only
        /// valid mode, so GetCurrentMode reports Standalone. There is no attached server (ID 0,
        /// empty name and remote). The clip destination is Page 7, Bank 1, and the playlist
        /// destination is Page 7, Bank 0, matching what SetPlstDestination enforces. The transition
        /// is MIX with a duration of 0 seconds and 10 frames.
        /// </summary>
        private SettingNode CreateSettingNode()
        {
            return new SettingNode
            {
                OnLine = false,
                DisplayServerName = true,
                AddKwdOnClip = false,
                AddKwdOnMark = false,
                DefaultClipGridBank = 1,
                DefaultClipGridPage = 1,
                DefaultClipGridServerId = 0,
                DefaultResolution = "LoRes",
                SoftwarePlayerEnabled = true,
                //main settings
                GeneralSetting = new ConfigFileRootGeneralSetting
                {
                    CacheSize = 10,
                    ClipHisOnTL = true,
                    ConfigFilePath = @"configfilepath",
                    HiRes = false,
                    LogFilePath = @"logfilepath",
                    EdlFilePath = new ConfigFileRootGeneralSettingEdlFilePath
                    {
                        Valid = true,
                        Value = "edlfilepath",
                    },
                },
                ServerConnSetting = new ConfigFileRootServerConnSetting
                {
                    AttachedServer = new ConfigFileRootServerConnSettingAttachedServer
                    {
                        ServerID = 0,
                        ServerName = "",
                        Remote = ""
                    },
                    ClipDestination = new ConfigFileRootServerConnSettingClipDestination
                    {
                        Page = 7,
                        Bank = 1
                    },
                    PlayListDestination = new ConfigFileRootServerConnSettingPlayListDestination
                    {
                        Page = 7,
                        Bank = 0
                    },
                },
                ModeSetting = new ConfigFileRootModeSetting
                {
                    HighLight = new ConfigFileRootModeSettingHighLight
                    {
                        MakeLocal = false,
                        Valid = false,
                    },
                    StandAlone = new ConfigFileRootModeSettingStandAlone
                    {
                        Valid = true,
                    },
                    RePlay = new ConfigFileRootModeSettingRePlay
                    {
                        Valid = false
                    },
                    SyncReplay = new ConfigFileRootModeSettingSyncReplay
                    {
                        Valid = false,
                        Duration = "00:01:00:00",
                        Transitions = "CUT"
                    }
                },
                TransitionConfig = new SyncReplayModeTransitionConfig
                {
                    TransitionDuration = new TransitionDuration
                    {
                        Frame = 10,
                        Second = 0
                    },
                    TransitionTypesConfig = TransitionTypes.MIX
                }
            };
        }

        /// <summary>
        /// Asks IOHelper to prepare the directory for the file of Instance, so the Save that
        /// follows in CreateNewSession can write it.
        /// </summary>
        private void ReadyDirectory()
        {
            IOHelper.PreparePathDirctory(Instance);
        }

        /// <summary>
        /// Clears all four mode flags. The caller must have a loaded tree and must set one flag
        /// afterwards, as SetCurrentMode does.
        /// </summary>
        private void ResetAllStatus()
        {
            _sessionRoot.Setting.ModeSetting.StandAlone.Valid = false;
            _sessionRoot.Setting.ModeSetting.HighLight.Valid = false;
            _sessionRoot.Setting.ModeSetting.RePlay.Valid = false;
            _sessionRoot.Setting.ModeSetting.SyncReplay.Valid = false;
        }

        private void SetDefaultSession()
        {
            LogWriter.Write(TraceEventType.Information, "SessionManager:::SetDefaultSession.");

            // _sessionRoot is assigned before the companion sessions are reset. A call from them
            // back into this manager during that step therefore finds the new tree rather than the
            // old one or null.
            _sessionRoot = new SessionRoot { Setting = CreateSettingNode() };

            //1.must first called the follow method in sequence
            PlayerConfigurationManager.Instance.StartNewConfig();
            StoryBoardSession.Instance.StartStoryBoardSession();

            //2.must be called after PlayerConfiguration load session
            TimeLineSession.Instance.CreateTimeLineNode();
        }

        /// <summary>
        /// Only sets a flag and never clears one, so it relies on ResetAllStatus running first.
        /// </summary>
        private void SetSelectMode(ModeType mode)
        {
            switch (mode)
            {
                case ModeType.Standalone:
                    _sessionRoot.Setting.ModeSetting.StandAlone.Valid = true;
                    break;
                case ModeType.HighLight:
                    _sessionRoot.Setting.ModeSetting.HighLight.Valid = true;
                    break;
                case ModeType.RePlay:
                    _sessionRoot.Setting.ModeSetting.RePlay.Valid = true;
                    break;
                case ModeType.SyncReplay:
                    _sessionRoot.Setting.ModeSetting.SyncReplay.Valid = true;
                    break;
            }
        }

        private static void NotifyOtherComponents(ModeType mode)
        {
            // Uses the project's MessageSender, not the MVVM Light Messenger that carries
            // SoftwarePlayerEnabledChanged.
            MessageSender.SendMessage(new ModeTypeChangedMessage(mode));
        }

        /// <summary>
        /// Because this method is static, it writes to the file of the static Instance, not
        /// necessarily this object's. Write failures are logged and reported as Critical. If
        /// ThrowException returns, Save goes on to the companion sessions with this file unwritten.
        /// </summary>
        private static void WriteAllText(string str)
        {
            try
            {
                IOHelper.WriteToFile(Instance, str);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Information, "SessionManager:::WriteAllText failed", ex);
                ExceptionHandler.ThrowException(ex, ExceptionType.Critical);
            }
        }

        /// <summary>
        /// The null-check helpers form a chain: SessionIsNull, then SettingIsNull, then
        /// ServerConSettingIsNull or RootModeIsNull, then the leaf checks. Each helper returns true
        /// if its own node or any ancestor is missing.
        /// </summary>
        private bool PlayListDestinationIsNull()
        {
            if (ServerConSettingIsNull())
            {
                return true;
            }

            return _sessionRoot.Setting.ServerConnSetting.PlayListDestination == null;
        }

        private bool ClipDestinationIsNull()
        {
            if (ServerConSettingIsNull())
            {
                return true;
            }

            return _sessionRoot.Setting.ServerConnSetting.ClipDestination == null;
        }

        private bool ServerConSettingIsNull()
        {
            if (SettingIsNull())
            {
                return true;
            }

            return _sessionRoot.Setting.ServerConnSetting == null;
        }

        private bool RootModeIsNull()
        {
            if (SettingIsNull())
            {
                return true;
            }

            return _sessionRoot.Setting.ModeSetting == null;
        }

        private bool SyncReplayIsNull()
        {
            return RootModeIsNull() || _sessionRoot.Setting.ModeSetting.SyncReplay == null;
        }

        private bool SettingIsNull()
        {
            return SessionIsNull() || _sessionRoot.Setting == null;
        }

        /// <summary>
        /// Callers can use this to test for a loaded tree before calling the accessors that
        /// dereference it unchecked.
        /// </summary>
        public bool SessionIsNull()
        {
            return _sessionRoot == null;
        }
        #endregion
    }
}
