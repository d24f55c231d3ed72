namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Cell
{
    /// <summary>
    /// Cell states numbered 0 to 3, with Mapping as the default.
    /// </summary>
    public enum CellStatues
    {
        Mapping = 0,

        Empty = 1,

        Zoomed = 2,

        Refrenced=3
    }
}
