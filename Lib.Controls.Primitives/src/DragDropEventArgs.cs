/*
 * Carries the DragData of a completed drag with a routed drop event.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public class DragDropEventArgs : RoutedEventArgs
    {
        public DragDropEventArgs(RoutedEvent routedEvent, object source, DragData dragData)
            : base(routedEvent, source)
        {
            DragData = dragData;
        }

        public DragData DragData { get; private set; }
    }
}
