namespace Lib.Common.Enum
{
    /// <summary>
    /// Which time code of a clip comes first: the linear (LTC) or the user time code.
    /// </summary>
    public enum PrimaryTc
    {
        LTc,
        UserTc,
    }
}
