namespace Lib.Common.Enum
{
    /// <summary>
    /// Time code frame rate. The parts name the same three rates in several ways, so each rate
    /// carries all of its names: 25 fps (PAL), 30 fps without dropped frames (NTSC) and 29.97 fps
    /// drop frame (NTSCDrop, shown with ';' before the frames).
    /// </summary>
    public enum FrameRate
    {
        PAL = 0,
        FPS25 = PAL,
        FPS_25 = PAL,
        FR_25FPS = PAL,
        Fps24 = PAL,

        NTSC = 1,
        NTSC_NoDrop = NTSC,
        FPS2997 = NTSC,
        FPS_30 = NTSC,
        FR_30FPS = NTSC,
        QuasiColorFrame29_97Fps = NTSC,

        NTSCDrop = 2,
        NTSC_Drop = NTSCDrop,
        FPS2997DF = NTSCDrop,
        FPS_29_97 = NTSCDrop,
        FR_29FPS = NTSCDrop,
        FR2997 = NTSCDrop,
        Fps29_97Fps = NTSCDrop,

        /// <summary>
        /// No frame rate known.
        /// </summary>
        DNONE = -1,
    }
}
