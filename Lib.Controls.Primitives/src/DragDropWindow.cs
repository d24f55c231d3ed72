/*
 * Shows a borderless, transparent, topmost window beside the mouse cursor. The window paints a
 * semi-transparent copy of the dragged element, or of several elements stacked top to bottom. The
 * constructor places it at the cursor and sets its chrome, and the Loaded handler sizes it from
 * the elements' actual sizes. OnRender draws the elements through VisualBrush, so the copy shows
 * their current look. UpdatePosition can be called again at any time to move the window to the
 * current cursor, and closing the window drops its element references and unhooks its own
 * handlers.
 */
using Lib.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class DragDropWindow : Window
    {
        #region 变量申明

        /// <summary>
        ///     拖拽元素的透明度
        /// </summary>
        private const double DragElementOpacity = 0.8;

        #endregion 变量申明

        #region 构造

        /// <summary>
        /// 构造拖拽Window
        /// </summary>
        /// <param name="parent">拖拽的元素</param>
        public DragDropWindow(FrameworkElement parent) : this(parent, null)
        {
        }

        /// <summary>
        /// 构造拖拽Window
        /// </summary>
        /// <param name="parent">拖拽的元素</param>
        /// <param name="dragSources">拖拽的元素</param>
        public DragDropWindow(FrameworkElement parent, IList<FrameworkElement> dragSources)
        {
            // A null dragSources selects single-element mode in Loaded and OnRender. A non-null
            // list selects stacked mode, in which parent still supplies the width.
            DraggedElement = parent;
            DraggedElements = dragSources;
            Closed += DragDropWindow_Closed;
            Loaded += DragDropWindow_Loaded;
            // The position is set before the window is shown, and the Manual startup location set
            // in InitUI makes Show keep these Left and Top values.
            UpdatePosition();
            InitUI();
        }
        #endregion 构造

        #region 内部方法

        //初始化UI
        private void InitUI()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            // With no window style and a transparent background, only what OnRender paints is
            // visible.
            Background = new SolidColorBrush(Colors.Transparent);
            Topmost = true;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.Manual;
        }

        #endregion 内部方法

        #region 事件

        private void DragDropWindow_Closed(object sender, EventArgs e)
        {
            // Clearing the references lets the dragged elements be collected even if this window
            // object is still referenced somewhere.
            DraggedElements = null;
            DraggedElement = null;
            Closed -= DragDropWindow_Closed;
            Loaded -= DragDropWindow_Loaded;
        }

        /// <summary>
        ///	窗口载入
        /// </summary>
        private void DragDropWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Example for stacked mode: three items 20, 20 and 30 high give a Height of 70, while
            // Width comes from the parent element rather than from the items.
            if (DraggedElement != null && DraggedElements == null)
            {
                Width = DraggedElement.ActualWidth;
                Height = DraggedElement.ActualHeight;
            }
            else if ((DraggedElement != null) && (DraggedElements != null))
            {
                var allHeight = DraggedElements.Sum(frameworkElement => frameworkElement.ActualHeight);
                Height = allHeight;
                Width = DraggedElement.ActualWidth;
            }
        }

        /// <summary>
        /// 重绘该窗口
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (DraggedElement != null && DraggedElements == null)
            {
                // The rectangle spans the element's actual size from the origin, and PushOpacity
                // applies the 0.8 opacity until the matching Pop.
                var rec = new Rect(0, 0,
                    DraggedElement.ActualWidth, DraggedElement.ActualHeight);
                drawingContext.PushOpacity(DragElementOpacity);
                drawingContext.DrawRectangle(
                    new VisualBrush(DraggedElement),
                    new Pen(Brushes.Transparent, 0), rec);
                drawingContext.Pop();
            }
            else if ((DraggedElement != null) && (DraggedElements != null))
            {
                var index = 0;
                foreach (var frameworkElement in DraggedElements)
                {
                    // Each row's top is index times that row's own height: with items 20 high, the
                    // rows start at 0, 20 and 40.
                    var rec = new Rect(0, 0 + index * frameworkElement.ActualHeight,
                    frameworkElement.ActualWidth, frameworkElement.ActualHeight);
                    drawingContext.PushOpacity(DragElementOpacity);
                    drawingContext.DrawRectangle(
                        new VisualBrush(frameworkElement),
                        new Pen(Brushes.Transparent, 0), rec);
                    drawingContext.Pop();
                    index++;
                }
            }
            base.OnRender(drawingContext);
        }

        #endregion 事件

        #region 公共方法

        /// <summary>
        /// 显示窗口
        /// </summary>
        public new void Show()
        {
            base.Show();
            // Show is hidden with new, so this focus call runs only when Show is called through a
            // DragDropWindow reference, not through a Window reference. Showing the window
            // activates it, so focus is moved back to the dragged element.
            DraggedElement.Focus();
        }

        /// <summary>
        /// 更新拖拽窗口的位置
        /// </summary>
        public void UpdatePosition()
        {
            // Places the window's top-left corner one unit right of and below the point returned
            // by Win32GetCursorPos.
            var p = Win32Api.Win32GetCursorPos();
            Left = p.X + 1;
            Top = p.Y + 1;
        }

        #endregion 公共方法

        #region 属性

        /// <summary>
        /// 拖拽的元素
        /// </summary>
        private FrameworkElement DraggedElement { get; set; }

        /// <summary>
        /// 拖拽的元素
        /// </summary>
        private IList<FrameworkElement> DraggedElements { get; set; }


        #endregion 属性
    }
}
