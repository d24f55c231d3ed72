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
        
        SmartReplay
    }
}
