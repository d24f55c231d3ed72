namespace MultiCameraReview.Common
{
    using MultiCameraReview.Core.Attributes;
    using System;

    /// <summary>
    /// Different types of Transitions
    /// </summary>
    [Serializable]
    public enum TransitionTypes
    {
        /// <summary>
        ///Null
        /// </summary>
        NULL = -1,

        /// <summary>
        ///None
        /// </summary>
        [Transition("", "None")]
        None = -2,

        /// <summary>
        /// CUT
        /// </summary>
        [Transition("Cut_16.png", "CUT")]
        CUT = 1,

        /// <summary>
        /// MIX
        /// </summary>
        [Transition("Mix_16.png", "MIX")]
        MIX = 2,

        /// <summary>
        /// WIPE
        /// </summary>
        [Transition("WipeLR_16.png", "WIPE")]
        WIPE = 3,

        /// <summary>
        /// TO EBU WHITE
        /// </summary>
        [Transition("FadeToWhite_16.png", "FADE TO COLOR >")]
        FADETOCOLOR = 4,

        /// <summary>
        /// To/From EBU WHITE
        /// </summary>
        [Transition("VFade_White_16.png", "FADE FROM/TO COLOR (VIDEO FADE)")]
        FADEFROMTO = 6,

        /// <summary>
        /// FROM EBU WHITE
        /// </summary>
        [Transition("FadeFromWhite_16.png", "FADE FROM COLOR <")]
        FADEFROMCOLOR = 5
    }
}
