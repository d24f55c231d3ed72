/*
 * Serializable settings for a sync-replay transition. The constructor sets the type to MIX, and
 * the duration keeps its enum default.
 */
namespace MultiCameraReview.Common
{
    using System;

    [Serializable]
    public class SyncReplayModeTransitionConfig
    {
        public SyncReplayModeTransitionConfig()
        {
            this.TransitionTypesConfig = TransitionTypes.MIX;
        }

        public TransitionTypes TransitionTypesConfig { get; set; }

        public TransitionDuration TransitionDuration { get; set; }
    }
}
