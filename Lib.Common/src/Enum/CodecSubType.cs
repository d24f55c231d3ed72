namespace Lib.Common.Enum
{
    /// <summary>
    /// Carried as a number in the server messages (QUAVOVEX.MsgInterface); no value is named by the code.
    /// </summary>
    public enum CodecSubType
    {
    }
}
