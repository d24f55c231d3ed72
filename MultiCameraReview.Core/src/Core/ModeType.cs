using System;

namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// It is serializable and None is -1, so the default 0 means StandAlone, not None.
    /// </summary>
    [Serializable]
    public enum ModeType
    {
        None =- 1,

        StandAlone=0, 

        HighLights,

        RePlay ,
        
        SmartReplay,

        // Storyboard, clip and timeline modes named by MultiCameraReview.Common and MCRTimeline.
        All,
        Review,
        LiveRec,
        Default,
        File,
        NewsLine,
        STP,
        AREA,
        PLAYLIST,
        Category,
        Event,
        Schedule,
        FeedbackList,
        Logging,
        MultiCameraReview,
        ReplayLive,

        // The same modes under the names other callers use.
        Standalone = StandAlone,
        HighLight = HighLights,
        Replay = RePlay,
        InstantReplay = RePlay,
        SyncReplay = SmartReplay,
        Playlist = PLAYLIST
    }
}
