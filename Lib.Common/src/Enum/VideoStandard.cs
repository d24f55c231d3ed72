namespace Lib.Common.Enum
{
    /// <summary>
    /// Video standard of a channel; TimeCodeHelper takes it to turn frames into milliseconds.
    /// </summary>
    public enum VideoStandard
    {
        PAL = 0,
        NTSC = 1,
        NTSCJ = 2,
        Dvd_Ntsc = 3,
    }
}
