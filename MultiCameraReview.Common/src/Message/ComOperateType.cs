namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Shortcuts for playerControl
    /// </summary>
    public enum ComOperateType
    {
        /// <summary>
        /// PLAY.
        /// </summary>
        Play,

        /// <summary>
        /// PAUSE.
        /// </summary>
        Pause,

        /// <summary>
        /// GO TO END.
        /// </summary>
        E2E,

        /// <summary>
        /// Create IN-POINT.
        /// </summary>
        MarkIn,

        /// <summary>
        /// Create OUT-POINT
        /// </summary>
        MarkOut,

        /// <summary>
        /// SAVE OPERATION
        /// </summary>
        Save,

        /// <summary>
        /// CUE UP WITH DATA THEN TO IN POINT (CLIENT SHORTCUT ONLY)
        /// </summary>
        Mark,

        /// <summary>
        /// SERVER MARK
        /// </summary>
        ServerMark,

        /// <summary>
        /// GO TO IN POINT.
        /// </summary>
        GoToIn,

        /// <summary>
        /// GO TO OUT POINT.
        /// </summary>
        GoToOut,

        /// <summary>
        /// PREVIOUS CUE.
        /// </summary>
        PreviousCue,

        /// <summary>
        /// FAST REWIND.
        /// </summary>
        FastRewind,

        /// <summary>
        /// PREVIOUS FRAME.
        /// </summary>
        PreviousFrame,

        /// <summary>
        /// NEXT FRAME.
        /// </summary>
        NextFrame,

        /// <summary>
        /// FAST FORWARD.
        /// </summary>
        FastForward,

        /// <summary>
        /// NEXT CUE.
        /// </summary>
        NextCue,

        /// <summary>
        /// MULTI CHANNEL PAGE ONE.
        /// </summary>
        Page1,

        /// <summary>
        /// MULTI CHANNEL PAGE TWO.
        /// </summary>
        Page2,

        /// <summary>
        /// SET SHUTTLE SPEEDs.
        /// </summary>
        SetSpeed,

        /// <summary>
        /// Return.
        /// </summary>
        Return,

        /// <summary>
        /// Play/Stop
        /// </summary>
        PlayPause
    }
}
