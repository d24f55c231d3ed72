namespace MultiCameraReview.Common.DragManager
{
    /// <summary>
    /// Describes a UI element that supports drag and drop.
    /// </summary>
    public interface IDragSource
    {
        /// <summary>
        /// Called when a dragged object is dropped onto a drop target.
        /// </summary>
        /// <param name="dropInfo">An instance of <see cref="DropInfo"/> which contains additional information about the drop operation.</param>
        void Dropped(IDropInfo dropInfo);

        /// <summary>
        /// Called when dragging from a drag source begins.
        /// </summary>
        /// <param name="dragInfo">An instance of <see cref="DragInfo"/> which contains additional information about the drag operation.</param>
        void StartDrag(IDragInfo dragInfo);

        /// <summary>
        /// Called when the dragging operation is canceled.
        /// </summary>
        void DragCancelled();

        /// <summary>
        /// Returns a value representing if dragging should be possible for the specified <paramref name="dragInfo"/>.
        /// </summary>
        /// <returns>True if dragging should be possible, False otherwise.</returns>
        /// <param name="dragInfo">An instance of <see cref="DragInfo"/> which contains additional information about the drag operation.</param>
        bool CanStartDrag(IDragInfo dragInfo);
    }
}
