namespace MultiCameraReview.Common.DragManager
{
    using System;

    /// <summary>
    /// Represents an item with that can be dragged from its parent
    /// </summary>
    public interface IDragable
    {
        /// <summary>
        /// Gets the data type.
        /// </summary>
        /// <value>The type of the data.</value>
        Type DataType { get; }

        /// <summary>
        /// Removes the item from the parent.
        /// </summary>
        /// <param name="i">The payload (e.g. a UIElement)in the item containing data to be removed. This was previously passed to the drop target from DragOver(). The implementer should always check this is of the expected type before continuing.</param>
        void Remove(object i);
    }
}
