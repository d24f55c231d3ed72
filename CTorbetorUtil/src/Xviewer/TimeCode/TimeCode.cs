namespace Xviewer.TimeCode
{
    /// <summary>
    /// Byte-backed, so each member value must fit in 0 to 255.
    /// </summary>
    public enum tctype : byte
    {
        TC_TYPE_HANC_VITC = 0,
        TC_TYPE_HANC_LTC = 1,
        TC_TYPE_ANAL_LTC = 2,
        TC_TYPE_UNKNOWN = 3,
        // Names SyleZa and Xviewer use: ATC travels as HANC LTC; the others take the default kind, ANAL_LTC.
        TC_type_ATC = 1,
        TC_NDF = 2,
        TIMECODE_TYPE_NTSC_NDF = 2,
        TIMECODE_TYPE_NTSC_DF = 2,
    };

    public enum videostandart
    {
        UNKNOWN = 0,
        PAL = 1,
        VS_625 = 1,
        PAL_NonDrop = 1,
        NTSCNONDROPFRAME = 2,
        VS_525 = 2,
        NTSC_NonDrop = 2,
        /// <summary>
        /// Value 4 skips 3, so standards are not numbered consecutively.
        /// </summary>
        NTSCDROPFRAME = 4,
        VS_525_DF = 4,
        NTSC_Drop = 4,
        // SyleZa tells PAL_Drop from PAL_NonDrop in one switch: the free value 3.
        PAL_Drop = 3
    }

}
