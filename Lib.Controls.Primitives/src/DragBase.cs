using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The drag source and, when DragDropService.DragItemContainerType is set on it, the item
    /// container under the mouse (and, for a multiple drag, every container whose
    /// ItemsMultipName property is true).
    /// </summary>
    public abstract class DragBase : IDisposable
    {
        protected DragBase(FrameworkElement dragSource)
        {
            DragSource = dragSource;
        }

        public FrameworkElement DragSource { get; private set; }

        protected FrameworkElement DragSourceOrItemContainerSource { get; private set; }

        protected IList<FrameworkElement> DragSources { get; private set; }

        /// <summary>
        /// True when the press is on a scroll bar of the source, where moving scrolls instead of dragging.
        /// </summary>
        protected bool CheckScroll(object originalSource)
        {
            var element = originalSource as DependencyObject;
            while (element != null && !Equals(element, DragSource))
            {
                if (element is ScrollBar) return true;
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return false;
        }

        protected void SetDragItemContainerSource(Point position)
        {
            DragSourceOrItemContainerSource = DragSource;
            var containerType = DragDropService.GetDragItemContainerType(DragSource);
            if (containerType == null) return;

            var hit = DragSource.InputHitTest(position) as DependencyObject;
            while (hit != null && !Equals(hit, DragSource))
            {
                if (containerType.IsInstanceOfType(hit))
                {
                    DragSourceOrItemContainerSource = (FrameworkElement) hit;
                    return;
                }
                hit = VisualTreeHelper.GetParent(hit);
            }
        }

        protected bool IsItemsMultipleDrag()
        {
            DragSources = null;
            var itemsControl = DragSource as ItemsControl;
            var containerType = DragDropService.GetDragItemContainerType(DragSource);
            if (itemsControl == null || containerType == null) return false;

            var propertyName = DragDropService.GetItemsMultipName(DragSource);
            var selected = itemsControl.Items.Cast<object>()
                .Select(item => itemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement)
                .Where(container => container != null && containerType.IsInstanceOfType(container) && IsMarked(container, propertyName))
                .ToList();
            if (selected.Count < 2 || !selected.Contains(DragSourceOrItemContainerSource)) return false;
            DragSources = selected;
            return true;
        }

        private static bool IsMarked(FrameworkElement container, string propertyName)
        {
            var property = container.GetType().GetProperty(propertyName);
            return property != null && Equals(property.GetValue(container, null), true);
        }

        public virtual void Dispose()
        {
            DragSource = null;
            DragSourceOrItemContainerSource = null;
            DragSources = null;
        }
    }
}
