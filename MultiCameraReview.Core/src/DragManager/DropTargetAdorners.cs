namespace MultiCameraReview.Common.DragManager
{
    /// <summary>
    /// How a drop target shows that it accepts the drop.
    /// </summary>
    public enum DropTargetAdorners
    {
        None,
        Highlight
    }
}
