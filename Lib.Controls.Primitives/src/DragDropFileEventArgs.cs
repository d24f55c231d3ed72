/*
 * Carries the paths of dropped files with a routed file-drop event.
 */
using System.Collections.Generic;
using System.Windows;

namespace Lib.Controls.Primitives
{
    public class DragDropFileEventArgs : RoutedEventArgs
    {
        public DragDropFileEventArgs(RoutedEvent routedEvent, object source, IEnumerable<string> filePaths)
            : base(routedEvent, source)
        {
            FilePaths = filePaths;
        }

        public IEnumerable<string> FilePaths { get; private set; }
    }
}
