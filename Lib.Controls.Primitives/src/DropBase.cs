using System;
using System.Windows;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Checks what is dragged over the drop source and raises DragDropService.Drop (a DragData
    /// from an accepted drag control) or DragDropService.DropFile (files) on it.
    /// </summary>
    public abstract class DropBase : IDisposable
    {
        protected DropBase(FrameworkElement dropSource)
        {
            DropSource = dropSource;
        }

        public FrameworkElement DropSource { get; private set; }

        /// <summary>
        /// Files when IsFileDrop is set; a DragData when IsDrop is set and its drag control is the
        /// one named by SupportDragControlName (any, when that is not set).
        /// </summary>
        protected bool IsSupportDragData(DependencyObject target, DragEventArgs e)
        {
            if (target == null) return false;
            if (DragDropService.GetIsFileDrop(target) && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return true;
            }
            var dragData = e.Data.GetData(typeof(DragData)) as DragData;
            if (!DragDropService.GetIsDrop(target) || dragData == null) return false;
            var supportName = DragDropService.GetSupportDragControlName(target);
            return string.IsNullOrEmpty(supportName) || supportName == dragData.DragControlName;
        }

        protected void RaiseEvent(DependencyObject target, DragEventArgs e)
        {
            var element = target as UIElement;
            if (element == null || !IsSupportDragData(target, e)) return;
            if (DragDropService.GetIsFileDrop(target) && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                element.RaiseEvent(new DragDropFileEventArgs(DragDropService.DropFileEvent, element, (string[]) e.Data.GetData(DataFormats.FileDrop)));
            }
            else
            {
                element.RaiseEvent(new DragDropEventArgs(DragDropService.DropEvent, element, (DragData) e.Data.GetData(typeof(DragData))));
            }
            e.Handled = true;
        }

        public virtual void Dispose()
        {
            DropSource = null;
        }
    }
}
