/*
 * Default drag source. It puts the dragged items into the drag data and allows copy or move
 * whenever there is data. Dropping and cancelling do nothing here, and both are virtual so
 * subclasses can override them.
 */
using System.Linq;
using MultiCameraReview.Core.DragManager.Utilities;

namespace MultiCameraReview.Common.DragManager
{
    public class DefaultDragHandler : IDragSource
    {
        public virtual void StartDrag(IDragInfo dragInfo)
        {
            // With no items, Data is left as it was. One item is passed as itself, and several are
            // passed as a list built by TypeUtilities.
            var itemCount = dragInfo.SourceItems.Cast<object>().Count();

            if (itemCount == 1)
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            else if (itemCount > 1)
                dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);

            dragInfo.Effects = dragInfo.Data != null ? System.Windows.DragDropEffects.Copy |
                                                         System.Windows.DragDropEffects.Move : System.Windows.DragDropEffects.None;
        }

        public bool CanStartDrag(IDragInfo dragInfo)
        {
            return true;
        }

        public virtual void Dropped(IDropInfo dropInfo)
        {
        }

        public virtual void DragCancelled()
        {
        }
    }
}
