/*
 * Connects an Ember+ provider to the local configuration files. The constructor opens the provider
 * on a configured port and subscribes to its data event; `Run` only logs. A "Command" event
 * refreshes the shared `MainModel` from the saved session and writes it to consumers as Glow data.
 * A "Node" event turns the received elements into a new model, maps it to a `SessionRoot` and
 * saves it, retrying once. Both branches hold a lock on the model object while working, and any
 * exception in the handler is logged rather than rethrown.
 */
using EmberLib.Glow;
using EmberPlus.Core;
using MCR.Plugins.Truck.Core.Logger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using TruckManagerPlugin.Common.Model;
using TruckManagerPluginService.Service;

namespace TruckManagerPluginService.Processor
{
    internal class EmberPlusProcesser : IProcesser
    {
        /// <summary>
        /// Owns the Ember+ endpoint; its data event drives all reads and writes of the model.
        /// </summary>
        private readonly EmberPlusProvider _emberPlusProvider;
        /// <summary>
        /// Shared state that both event branches read and replace under a lock.
        /// </summary>
        private MainModel _mainModel;
        private IProductParameters _productParametersService;

        public EmberPlusProcesser()
        {
            _mainModel = new MainModel();
            _productParametersService = new ParametersFile();

            // The port comes from configuration; the provider is built with it and a fixed second
            // argument of 1024.
            var emberPort = EmberHelper.instance.ReadPortByConfigure();
            _emberPlusProvider = new EmberPlusProvider(emberPort, 1024);
            // Removing a handler that is not attached does nothing, so removing first keeps the
            // handler from being attached twice.
            _emberPlusProvider.EmberDataEvent -= ListenerEmberQueryEvent;
            _emberPlusProvider.EmberDataEvent += ListenerEmberQueryEvent;
        }

        public void Run()
        {
            LogWritter.WriteLog("EmberPlusProcesser alive", System.Diagnostics.TraceEventType.Information);
        }

        /// <summary>
        /// Copies the eight session fields into the existing `_mainModel` instance and returns that
        /// same object, so fields not copied keep their previous values. It returns null only when
        /// no session could be loaded. A missing nested node such as `ServerConnSetting` throws,
        /// and the handler's catch logs that.
        /// </summary>
        private MainModel SessionToModel()
        {
            var session = _productParametersService.Get();
            if (session != null)
            {
                _mainModel.OnLine = session.Setting.OnLine;
                _mainModel.ClipDestinationPage = session.Setting.ServerConnSetting.ClipDestination.Page;
                _mainModel.ClipDestinationBank = session.Setting.ServerConnSetting.ClipDestination.Bank;
                _mainModel.PlaylistDestinationPage = session.Setting.ServerConnSetting.PlayListDestination.Page;
                _mainModel.AttachServerId = session.Setting.ServerConnSetting.AttachedServer.ServerID;
                _mainModel.AttachServerIp = session.Setting.ServerConnSetting.AttachedServer.ServerMtpcIp;
                _mainModel.AttachServerName = session.Setting.ServerConnSetting.AttachedServer.ServerName;
                _mainModel.AttachRemoteId = session.Setting.ServerConnSetting.AttachedServer.RemoteID;

                return _mainModel;
            }
            LogWritter.WriteLog("ReadModelByLocal return null", System.Diagnostics.TraceEventType.Information);
            return null;
        }

        /// <summary>
        /// Always returns a root with a non-null `Setting`; when `mainModel` is null that `Setting`
        /// stays empty. Some values are read from `_mainModel` and some from the parameter, and in
        /// the only call shown they are the same object.
        /// </summary>
        private MultiCameraReview.Common.SessionRoot ModelToSession(MainModel mainModel)
        {
            var sessionRoot = new MultiCameraReview.Common.SessionRoot
            {
                Setting = new MultiCameraReview.Common.SettingNode()
            };

            if (mainModel != null)
            {
                sessionRoot.Setting.OnLine = _mainModel.OnLine;
                sessionRoot.Setting.AddKwdOnClip = _mainModel.AddKeywordsOnClip;
                sessionRoot.Setting.AddKwdOnMark = _mainModel.AddKeywordsOnMark;
                sessionRoot.Setting.AutoClipNaming = new MultiCameraReview.Common.AutoClipTemplate
                {
                    IsCustom = mainModel.AutoClipIsCustom,
                    Content = mainModel.AutoClipContent
                };

                sessionRoot.Setting.ModeSetting = new MultiCameraReview.Common.ConfigFileRootModeSetting()
                {
                    SyncReplay = new MultiCameraReview.Common.ConfigFileRootModeSettingSyncReplay
                    {
                        // The client reads "load to PGM" from LoadToPGM (the session has no AutomaticToPGM).
                        LoadToPGM = _mainModel.AutoLoadOnPGM ? MultiCameraReview.Core.Helper.LoadToPGM.Automatic : MultiCameraReview.Core.Helper.LoadToPGM.Manual
                    }
                };

                sessionRoot.Setting.TransitionConfig = new MultiCameraReview.Common.SyncReplayModeTransitionConfig
                {
                    TransitionTypesConfig = (MultiCameraReview.Common.TransitionTypes)Enum.Parse(typeof(MultiCameraReview.Common.TransitionTypes), mainModel.Transitions),
                    TransitionDuration = new MultiCameraReview.Common.TransitionDuration
                    {
                        Second = _mainModel.TranDurSecond,
                        Frame = _mainModel.TranDurFrame
                    }
                };

                sessionRoot.Setting.ServerConnSetting = new MultiCameraReview.Common.ConfigFileRootServerConnSetting
                {
                    PlayListDestination = new MultiCameraReview.Common.ConfigFileRootServerConnSettingPlayListDestination
                    {
                        Page = mainModel.PlaylistDestinationPage,
                        Bank = mainModel.PlaylistDestinationBank
                    },
                    ClipDestination = new MultiCameraReview.Common.ConfigFileRootServerConnSettingClipDestination
                    {
                        Page = mainModel.ClipDestinationPage,
                        Bank = mainModel.ClipDestinationBank
                    },
                    AttachedServer = new MultiCameraReview.Common.ConfigFileRootServerConnSettingAttachedServer
                    {
                        ServerID = mainModel.AttachServerId,
                        RemoteID = mainModel.AttachRemoteId,
                        ServerMtpcIp = mainModel.AttachServerIp,
                        ServerName = mainModel.AttachServerName
                    }
                };

            }
            return sessionRoot;
        }


        /// <summary>
        /// Converts the current model to a Glow container and writes it through the provider, which
        /// returns false on failure; a null container is not written.
        /// </summary>
        private void SendEmberNodesToConsumers()
        {
            GlowContainer glow = MainModel.ConvertToEmberData(_mainModel);

            if (glow != null && !_emberPlusProvider.Write(glow))
            {
                LogWritter.WriteLog("Send Ember data to comsumer failed", System.Diagnostics.TraceEventType.Error);
            }
            else
            {
                LogModel("Send new Model to plugin succeeded ", _mainModel);
            }
        }

        public delegate void EventHandler(object sender, EmberDataEventArgs args);
        /// <summary>
        /// `args.Args` selects the branch: "Command" pushes the stored settings out, "Node" takes
        /// settings in and persists them, and any other value is ignored.
        /// </summary>
        private void ListenerEmberQueryEvent(object sender, EmberDataEventArgs args)
        {
            try
            {
                List<Element> elementlist = args.Elementlist;
                if (args.Args == "Command")
                {
                    lock (_mainModel)
                    {
                        // If no session is available, the previous model is kept and still sent,
                        // so consumers always get a reply.
                        var mainModel = SessionToModel();
                        if (mainModel != null)
                        {
                            _mainModel = mainModel;
                        }
                        SendEmberNodesToConsumers();
                    }
                }
                else if (args.Args == "Node")
                {
                    lock (_mainModel)
                    {
                        // Replaces the whole model with the one decoded from the received
                        // elements, so fields absent from them are not carried over from the
                        // previous model.
                        _mainModel = MainModel.ConvertToModel(elementlist);
                        var session = ModelToSession(_mainModel);
                        var saveRes = _productParametersService.Save(session);

                        // One second attempt after 100 ms; if that also fails, only an error is
                        // logged, and the in-memory model keeps the new values.
                        if (!saveRes)
                        {
                            Thread.Sleep(100);
                            saveRes = _productParametersService.Save(session);
                        }

                        if (!saveRes)
                        {
                            LogWritter.WriteLog("Save model to local failed", System.Diagnostics.TraceEventType.Error);
                        }

                        LogModel("Rec new model from plugin succeeded", _mainModel);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWritter.WriteLog(ex, "EmberPlusProcesser ListenerEmberQueryEvent.", System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Serializes the model with Json.NET and embeds it in an informational log line.
        /// </summary>
        private void LogModel(string log, MainModel model)
        {
            var jsonStr = JsonConvert.SerializeObject(model);
            LogWritter.WriteLog($"{log}: model info[{jsonStr}]", System.Diagnostics.TraceEventType.Information);
        }
    }
}
