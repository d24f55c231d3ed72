namespace MCRTimeline
{
    public enum BrowseModeType
    {
        EE,
        GTC,
        Train,
        Clip
    }

    public enum TimePostionType
    {
        /// <summary>
        /// The explicit values suggest these numbers are stored or compared as integers, so keep
        /// them fixed.
        /// </summary>
        OutOfGBZone = 0,
        OutOfShortZone = 1,
    }

    public enum OperateType
    {
        Play,
        FrameChanged,
        GoToTimeCode,
        FastChanged,
        GoToTimeCodeByTimeBox
    }

    public enum GTCType
    {
        None,
        NextCue,
        PreviousCue,
        Current,
    }

    public enum ClipMarkType
    {
        In,
        Out,
        /// <summary>
        /// The names are spelled as written here. Renaming them would break any code that refers to
        /// them by name.
        /// </summary>
        GardBandIn,
        GardBandOut,
    }

    // MarkerType stands in MarkerInfo.cs too, with the same values in the same order: that copy builds.
#if false
    public enum MarkerType
    {
        StoryBoard,
        /// <summary>
        /// 普通
        /// </summary>
        NormalMarker,
        CurrentTime,
        CacheMarker,
    }
#endif
}
