using Logger;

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
    };

    public enum videostandart
    {
        UNKNOWN = 0,
        PAL = 1,
        NTSCNONDROPFRAME = 2,
        /// <summary>
        /// Value 4 skips 3, so standards are not numbered consecutively.
        /// </summary>
        NTSCDROPFRAME = 4
    }

}
