using System.Collections;
using System.Windows;

namespace MultiCameraReview.Common.DragManager
{
    /// <summary>
    /// A drag that starts: the dragged items, the data handed on and the allowed effects.
    /// </summary>
    public interface IDragInfo
    {
        object Data { get; set; }

        DragDropEffects Effects { get; set; }

        IEnumerable SourceItems { get; }
    }
}
