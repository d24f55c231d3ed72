using System.Windows;

namespace MultiCameraReview.Common.DragManager
{
    /// <summary>
    /// A drag over or onto a target: the target sets the effect, the adorner to show, and whether to
    /// skip the drop.
    /// </summary>
    public interface IDropInfo
    {
        IDragInfo DragInfo { get; }

        DragDropEffects Effects { get; set; }

        DropTargetAdorners DropTargetAdorner { get; set; }

        bool IsSkipDrop { get; set; }

        bool Handled { get; set; }
    }
}
