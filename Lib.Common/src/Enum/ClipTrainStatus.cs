namespace Lib.Common.Enum
{
    /// <summary>
    /// Recording state of a clip in a train; Complet (1) when both ends are set; 0 is a clip still open.
    /// </summary>
    public enum ClipTrainStatus
    {
        Complet = 1,
    }
}
