/*
 * Serializable settings model: SessionRoot wraps a single SettingNode. SettingNode holds general
 * flags, preview-player window geometry, the last clip-grid page/bank/server/scroll state and
 * nested configuration sections. Its constructor supplies defaults, which a deserializer may then
 * overwrite with stored values.
 */
using Lib.LinXApi;
using MultiCameraReview.Core.Core;
using System;
using System.Xml.Serialization;

// ReSharper disable once CheckNamespace
namespace MultiCameraReview.Common
{
    /// <summary>
    /// XmlSerializer does not need [Serializable]; the attribute matters to runtime and binary
    /// serializers.
    /// </summary>
    [Serializable]
    //ConfigFileRoot
    public class SessionRoot
    {
        public SettingNode Setting { get; set; }
    }

    [Serializable]
    public class SettingNode
    {
        public SettingNode()
        {
            // TransitionConfig is the only nested section created here. GeneralSetting,
            // ServerConnSetting, ModeSetting and AutoClipNaming stay null until they are assigned
            // or read from stored data.
            TransitionConfig = new SyncReplayModeTransitionConfig();
            // 默认软件播放器开启
            SoftwarePlayerEnabled = true;
            // The resolution is a free-form string with no validation here; "LoRes" applies when
            // nothing else is set.
            DefaultResolution = "LoRes";
        }

        //ConfigFileRootGeneralSetting
        public bool OnLine { get; set; }

        //ConfigFileRootGeneralSetting
        public bool DisplayServerName { get; set; }

        //ConfigFileRootGeneralSetting  增加Clip备注关键字
        public bool AddKwdOnClip { get; set; }

        //ConfigFileRootGeneralSetting  增加Mark备注关键字
        public bool AddKwdOnMark { get; set; }

        public bool AutomaticArchive { get; set; }

        /// <summary>
        /// Any string is accepted, including null when explicitly assigned.
        /// </summary>
        public string DefaultResolution { get; set; }

        public AutoClipTemplate AutoClipNaming { get; set; }

        public ConfigFileRootGeneralSetting GeneralSetting { get; set; }

        public ConfigFileRootServerConnSetting ServerConnSetting { get; set; }

        public ConfigFileRootModeSetting ModeSetting { get; set; }

        /// <summary>
        /// Callers can rely on this being non-null right after construction, unlike the other
        /// sections.
        /// </summary>
        public SyncReplayModeTransitionConfig TransitionConfig { get; set; }

        //SoftwarePreviwPlayer
        public bool PreviewPlayerEnabled { get; set; }

        //SoftwarePreviwPlayer
        public double PreviewPlayerLastWidth { get; set; }

        //SoftwarePreviwPlayer
        public double PreviewPlayerLastHeight { get; set; }

        //SoftwarePreviwPlayer
        public double PreviewPlayerLastTopPosition { get; set; }

        //SoftwarePreviwPlayer
        public double PreviewPlayerLastLeftPosition { get; set; }

        //SoftwarePreviwPlayer
        public bool PreviewPlayerFullScreenEnabled { get; set; }

        //ClipGridWindow保存上次ClipGridWindow的状态
        public byte DefaultClipGridPage { get; set; }

        //ClipGridWindow保存上次ClipGridWindow的状态
        public byte DefaultClipGridBank { get; set; }

        //ClipGridWindow保存上次ClipGridWindow的状态
        public uint DefaultClipGridServerId { get; set; }

        //ClipGridWindow保存上次ClipGridWindow的状态
        public double DefaultClipGridScrollBarPosition { get; set; }

        // 软件播放器开启
        public bool SoftwarePlayerEnabled { get; set; }
    }
}
