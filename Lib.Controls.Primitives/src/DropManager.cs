/*
 * Makes an element a drop target: it sets AllowDrop, lets DragOver accept data only when
 * IsSupportDragData approves it, and passes drops to RaiseEvent. Dispose removes both handlers
 * again.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public class DropManager : DropBase
    {
        #region 构造
        public DropManager(FrameworkElement dropSource)
            : base(dropSource)
        {
            Init();
        }

        public override void Dispose()
        {
            DragDrop.RemoveDragOverHandler(DropSource, OnDragOver);
            DragDrop.RemoveDropHandler(DropSource, OnDrop);
            base.Dispose();
        }

        #endregion 构造
        #region 内部方法

        private void Init()
        {
            DropSource.AllowDrop = true;
            DragDrop.AddDragOverHandler(DropSource, OnDragOver);
            DragDrop.AddDropHandler(DropSource, OnDrop);
        }

        #endregion 内部方法
        #region 事件

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Starts at None so that rejected data shows the no-drop cursor; accepted data is
            // offered Copy, Move and Link.
            e.Effects = DragDropEffects.None;
            if (!IsSupportDragData(sender as DependencyObject, e)) return;
            e.Effects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            RaiseEvent(sender as DependencyObject, e);
        }

        #endregion 事件
    }
}
