namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Layout
{
    /// <summary>
    /// Whether a layout definition is a row or a column.
    /// </summary>
    public enum DefinitionTypes
    {
        Row,

        Column
    }
}
