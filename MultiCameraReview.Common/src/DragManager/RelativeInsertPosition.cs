namespace MultiCameraReview.Common.DragManager
{
    using System;

    /// <summary>
    /// Describes the relative position of the insertion position to a target item.
    /// </summary>
    [Flags]
    public enum RelativeInsertPosition
    {
        /// <summary>
        /// Insert before the target item.
        /// </summary>
        BeforeTargetItem = 0x0,

        /// <summary>
        /// Insert after the target item.
        /// </summary>
        AfterTargetItem = 0x1,

        /// <summary>
        /// Insert at the target item's center, should be used with recursive lists, where dropping onto a list item can add that item into its nested list.
        /// </summary>
        TargetItemCenter = 0x2,
    }
}
