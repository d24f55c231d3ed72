using System.Windows;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// What a DragManager puts in the drag: the Name of the drag control and the element dragged.
    /// </summary>
    public class DragData
    {
        public DragData(string dragControlName, FrameworkElement dragElement)
        {
            DragControlName = dragControlName;
            DragElement = dragElement;
        }

        public string DragControlName { get; private set; }

        public FrameworkElement DragElement { get; private set; }
    }
}
