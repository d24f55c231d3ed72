/*
 * Starts a drag from one element. A mouse move with the left button down opens a DragDropWindow
 * preview and runs WPF's DoDragDrop with a DragData payload, while QueryContinueDrag keeps the
 * preview at the cursor. DoDragDrop blocks until the drop ends or is cancelled, after which the
 * preview is closed and the handler removed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Lib.Controls.Primitives
{
    public class DragManager : DragBase
    {

        #region 变量申明

        /// <summary>
        /// Set only for the duration of one DoDragDrop call; it is null otherwise.
        /// </summary>
        private DragDropWindow _dragDropWindow;

        #endregion 变量申明

        #region 构造
        public DragManager(FrameworkElement dragSource)
            : base(dragSource)
        {
            Init();
        }

        /// <summary>
        /// Unhooks MouseMove before base disposal, so no new drag can start afterwards.
        /// </summary>
        public override void Dispose()
        {
            DragSource.MouseMove -= DragSource_MouseMove;
            base.Dispose();
        }
        #endregion 构造

        #region 内部方法

        private void Init()
        {
            DragSource.MouseMove += DragSource_MouseMove;
        }

        #endregion 内部方法

        #region 事件

        /// <summary>
        /// 拖拽控件的鼠标移动
        /// </summary>
        private void DragSource_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button pressed, and moves that CheckScroll accepts for the
            // original source, do nothing.
            if (e.LeftButton != MouseButtonState.Pressed || CheckScroll(e.OriginalSource)) return;

            // Must run before DragSourceOrItemContainerSource and DragSources are read below.
            SetDragItemContainerSource(e.GetPosition(DragSource));

            _dragDropWindow = IsItemsMultipleDrag() ? new DragDropWindow(DragSourceOrItemContainerSource, DragSources) : new DragDropWindow(DragSourceOrItemContainerSource);
            _dragDropWindow.Show();
            // Subscribed before DoDragDrop, because that call raises QueryContinueDrag on the
            // source repeatedly while the drag lasts.
            DragSourceOrItemContainerSource.QueryContinueDrag += DragSource_QueryContinueDrag;

            var dataObject = new DataObject(new DragData(DragSource.Name, DragSourceOrItemContainerSource));
            // The source offers only the Copy effect.
            DragDrop.DoDragDrop(DragSourceOrItemContainerSource, dataObject, DragDropEffects.Copy);
            _dragDropWindow.Close();
            _dragDropWindow = null;
            DragSourceOrItemContainerSource.QueryContinueDrag -= DragSource_QueryContinueDrag;
        }

        private void DragSource_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            _dragDropWindow.UpdatePosition();
        }

        #endregion 事件
    }
}
