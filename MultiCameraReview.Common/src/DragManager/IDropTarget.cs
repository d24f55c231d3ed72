namespace MultiCameraReview.Common.DragManager
{
    /// <summary>
    /// Describes a target for dragging operations; receives visual feedback and drop notifications from the framework.
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// Called when an <see cref="IDragSource" /> is dragged over an <see cref="IDropTarget" />.
        /// </summary>
        /// <param name="dropInfo">
        /// An instance of <see cref="DropInfo" /> which contains additional
        /// information about the current drag operation which can be used to provide visual feedback to the end user.
        /// </param>
        void DragOver(IDropInfo dropInfo);

        /// <summary>
        /// Called when an <see cref="IDragSource" /> is dropped onto the <see cref="IDropTarget" />
        /// </summary>
        /// <param name="dropInfo">
        /// An instance of <see cref="DropInfo" /> which contains additional
        /// information about the current drag operation which can be used to provide visual feedback to the end user.
        /// </param>
        void Drop(IDropInfo dropInfo);
    }
}
