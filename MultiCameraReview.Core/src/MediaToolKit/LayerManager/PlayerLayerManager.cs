/*
 * Static helpers drive a PlayerLayer grid. They build its row and column definitions, place each
 * child in a cell in row-major order, draw the grid lines, and zoom a child so it spans several
 * cells. UpdateLayout records each child's cell in the layer's layout info and then rebuilds the
 * per-cell lists of candidate zoom regions. SetCustormSpan and ApplyLayoutInfo use those lists,
 * together with the RecorderInfo data context of each child, to grow a child or restore it. The
 * three Synchronized methods are static, so they lock on the type and never run at the same time.
 */
using MultiCameraReview.Core.Extentions;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Extension;
namespace MultiCameraReview.Core.MediaToolKit.LayerManager
{
    /// <summary>
    /// 对于PlayerLayer的管理
    /// </summary>
    static class PlayerLayerManager
    {
        public static void RenderUI(PlayerLayer playerLayer)
        {
            // Asks WPF to render the layer again on a later render pass instead of drawing
            // immediately.
            playerLayer.InvalidateVisual();
        }
        /// <summary>
        /// 变更布局，重置子元素的选中Padding
        /// </summary>
        public static void ReSetChildThickness(PlayerLayer playerLayer)
        {
            // Every child must be a Control, because the cast throws otherwise. The padding is set
            // to the same value as the grid line thickness.
            foreach (UIElement element in playerLayer.Children)
            {
                ((Control)element).Padding = new System.Windows.Thickness(playerLayer.GridLineThickness);
            }
        }

        /// <summary>
        /// 绘制边缘线
        /// </summary>
        public static void DrawGrindLine(PlayerLayer playerLayer, DrawingContext dc)
        {
            #region Draw GrindLine
            // The four outer edges are drawn first, then one line for each definition at the
            // offset that GetActualValue returns.
            var pen = new Pen(playerLayer.GridLineBrush, playerLayer.GridLineThickness);
            dc.DrawLine(pen, new Point(0, 0), new Point(playerLayer.ActualWidth, 0));//Row
            dc.DrawLine(pen, new Point(0, playerLayer.ActualHeight), new Point(playerLayer.ActualWidth, playerLayer.ActualHeight));
            dc.DrawLine(pen, new Point(0, 0), new Point(0, playerLayer.ActualHeight));//Column
            dc.DrawLine(pen, new Point(playerLayer.ActualWidth, 0), new Point(playerLayer.ActualWidth, playerLayer.ActualHeight));
            // Each row definition adds one horizontal line across the full width. With 3 rows that
            // gives 3 lines on top of the top and bottom edges.
            foreach (RowDefinition rowDefinition in playerLayer.RowDefinitions)
            {
                dc.DrawLine(pen, new Point(0, rowDefinition.GetActualValue()), new Point(playerLayer.ActualWidth, rowDefinition.GetActualValue()));
            }
            foreach (ColumnDefinition columnDefinition in playerLayer.ColumnDefinitions)
            {
                dc.DrawLine(pen, new Point(columnDefinition.GetActualValue(), 0), new Point(columnDefinition.GetActualValue(), playerLayer.ActualHeight));
            }
            #endregion
        }
        /// <summary>
        /// 设置Child分隔线厚度
        /// </summary>
        public static void SetChildThickness(PlayerLayer playerLayer, int childThickness)
        {
            // This only stores the value. Children's padding changes only when ReSetChildThickness
            // runs afterwards.
            playerLayer.GridLineThickness = childThickness;
        }
        /// <summary>
        /// 生成行/列定义
        /// </summary>
        public static void GenerateDefinition(PlayerLayer playerLayer, Layout.DefinitionTypes definition)
        {
            var isRow = definition == Layout.DefinitionTypes.Row;
            var num = isRow ? playerLayer.Rows : playerLayer.Columns;
            // The old definitions are cleared first, so calling this again replaces them instead
            // of adding more.
            if (isRow)
                playerLayer.RowDefinitions.Clear();
            else
                playerLayer.ColumnDefinitions.Clear();

            // Because it is a do-while, at least one definition is added even when the count is 0
            // or less. For num 3 the test i++ < num passes at i 1 and 2 and fails at 3, giving 3
            // definitions.
            int i = 1;
            do
            {
                if (isRow)
                    playerLayer.RowDefinitions.Add(new RowDefinition());
                else
                    playerLayer.ColumnDefinitions.Add(new ColumnDefinition());
            } while (i++ < num);
        }
        /// <summary>
        /// 更新布局信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
        public static void UpdateLayout(PlayerLayer playerLayer)
        {
            for (int i = 0; i < playerLayer.ChildrenCount; i++)
            {
                UIElement element = playerLayer.Children[i];
                // Children are placed row-major. With 3 columns, child 4 goes to column 1, row 1.
                int cc = i % playerLayer.Columns;
                int rr = i / playerLayer.Columns;
                int zindex = 1;
                // Children beyond Rows*Columns are moved to cell 0,0 with z-index 0, so they sit
                // below that cell's child, which has z-index 1.
                if (i >= playerLayer.Rows * playerLayer.Columns)
                {
                    cc = 0;
                    rr = 0;
                    zindex = 0;
                }
                // Records the cell together with the child's status, which is read from the
                // LayOutInfos attached property.
                playerLayer.UpdateLayoutInfo(cc, rr, LayOutInfos.GetCellStatues(element));
                RenderLayoutInfo(element, cc, rr, zindex);
            }
            // The candidate lists are rebuilt only after every child has a cell, and the layer is
            // refreshed last.
            UpdateLayoutCheckProtocol(playerLayer);
            playerLayer.RefreshLayout();
        }
        /// <summary>
        /// 更新放大/缩小的规则校验数据
        /// </summary>
        private static void UpdateLayoutCheckProtocol(PlayerLayer playerLayer)
        {
            LayoutSetting layOutInfo = playerLayer.LayOutInfo;
            // A new protocol replaces the previous one, so entries left over from an earlier grid
            // size do not carry over.
            layOutInfo.LayoutCheckProtocol = new LayoutCheckProtocol();
            foreach (CellInfo key in layOutInfo.Keys)
            {
                // Eight candidate regions, one for each direction, are added under the same key.
                // The RemoveAll below then filters them.
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.Left));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.Right));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.Top));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.Bottom));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.TopLeft));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.TopRight));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.BottomLeft));
                layOutInfo.LayoutCheckProtocol.Add(key, LayoutSetting.GetCellInfoByPostion(key, playerLayer.ZoomSpan, CellPostion.BottomRight));
                // Removes null candidates, candidates whose cell lies outside the current Rows and
                // Columns, and candidates that fail CellInfo.Check. On a 2x2 grid, a candidate at
                // column 2 is removed.
                layOutInfo.LayoutCheckProtocol[key].RemoveAll(o => o == null || o.CellInfo.ColumnIndex >= playerLayer.Columns || o.CellInfo.RowIndex >= playerLayer.Rows || !o.CellInfo.Check());
            }
        }
        /// <summary>
        /// 渲染布局信息
        /// </summary>
        private static void RenderLayoutInfo(UIElement uiElement, int columnIndex, int rowIndex, int zindex = 1)
        {
            // The back column and row keep the cell the child was laid out in, so SetCustormSpan
            // can move it back there when a zoom is restored.
            LayOutInfos.SetBackColumn(uiElement, columnIndex); 
            LayOutInfos.SetBackRow(uiElement,rowIndex);
            Grid.SetColumn(uiElement, columnIndex);
            Grid.SetRow(uiElement, rowIndex);
            // Spans are reset to 1 so that a child that was zoomed before fills a single cell
            // again.
            Grid.SetColumnSpan(uiElement, 1);
            Grid.SetRowSpan(uiElement, 1);
            Panel.SetZIndex(uiElement, zindex);
        }
        /// <summary>
        /// 变更背景层列跨度，行跨度
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
        public static void SetCustormSpan(PlayerLayer element, FrameworkElement uiElement, bool isZoomed)
        {
            // The position is read before any move. In the restore branch this is the cell the
            // child held while zoomed, and that cell is what RestoreZoomeStatue receives.
            var column = Grid.GetColumn(uiElement);
            var row = Grid.GetRow(uiElement);
            // When isZoomed is true the span becomes 1. When it is false the span becomes
            // ZoomSpan+1, so ZoomSpan 1 gives a 2x2 block.
            int span = isZoomed ? 0 : element.ZoomSpan;
            span++;
            var cellInfo = new CellInfo(column, row);
            // The child's RecorderInfo keeps the LayoutCheckResult of its last zoom.
            LayoutCheckResult zoomPostion = uiElement.SolveDataContext<RecorderInfo>().ZoomPostion;
            if (isZoomed)
            {
                Panel.SetZIndex(uiElement, 1);
                Grid.SetColumn(uiElement, LayOutInfos.GetBackColumn(uiElement));
                Grid.SetRow(uiElement, LayOutInfos.GetBackRow(uiElement));
                // With no stored result, the method returns here. Position and z-index have been
                // restored by then, but the spans are left unchanged.
                if (zoomPostion == null) return;
                element.LayOutInfo.RestoreZoomeStatue(cellInfo, CellStatues.Mapping, zoomPostion);
                // ZoomPostion is cleared only when IsChangeFromCode is false at this point.
                if (!uiElement.SolveDataContext<RecorderInfo>().IsChangeFromCode)
                {
                    uiElement.SolveDataContext<RecorderInfo>().ZoomPostion = null;
                }
            }
            else
            {
                LayoutCheckResult available;
                // When CanZoomd refuses, IsZoomed is set back to false while IsChangeFromCode is
                // true, and the spans stay as they were.
                if (!element.LayOutInfo.CanZoomd(cellInfo, element.ZoomSpan, out available))
                {
                    uiElement.SolveDataContext<RecorderInfo>().IsChangeFromCode = true;
                    uiElement.SolveDataContext<RecorderInfo>().IsZoomed = false;
                    uiElement.SolveDataContext<RecorderInfo>().IsChangeFromCode = false;
                    return;
                }
                // A stored ZoomPostion takes precedence over the new result from CanZoomd, so
                // applying a zoom again, as ApplyLayoutInfo does, reuses the same region.
                available = zoomPostion ?? available;
                // The original cell is saved before the child moves to the cell named by the
                // result.
                LayOutInfos.SetBackColumn(uiElement, column);
                LayOutInfos.SetBackRow(uiElement, row);
                Grid.SetColumn(uiElement, available.ResultData.CellInfo.ColumnIndex);
                Grid.SetRow(uiElement, available.ResultData.CellInfo.RowIndex);
                element.LayOutInfo.ApplyZoomeStatue(cellInfo, CellStatues.Refrenced, available);
                uiElement.SolveDataContext<RecorderInfo>().ZoomPostion = available;
                // Z-index 999 keeps the zoomed child above the others, which use 1 or 0.
                Panel.SetZIndex(uiElement, 999);
            }
            Grid.SetColumnSpan(uiElement, span);
            Grid.SetRowSpan(uiElement, span);
        }
        /// <summary>
        /// 应用放大/缩小操作
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
        public static void ApplyLayoutInfo(PlayerLayer playerLayer)
        {
            LayoutSetting layOutInfo = playerLayer.LayOutInfo;
            if (layOutInfo == null)
                return;
            if (layOutInfo.Count < 0)
                return;
            //检测到有窗体放大的时候自动调整行列跨度
            foreach (KeyValuePair<CellInfo, CellStatues> keyValuePair in layOutInfo)
            {
                if (layOutInfo.IsZoomed(keyValuePair))
                {
                    // The child index reverses UpdateLayout's row-major placement. Row 1, column 2
                    // on a 3-column grid gives child 5.
                    UIElement uiElement = playerLayer.Children[keyValuePair.Key.RowIndex * playerLayer.Columns + keyValuePair.Key.ColumnIndex];
                    PlayerLayerManager.SetCustormSpan(playerLayer, uiElement as FrameworkElement, false);
                }
            }
        }
    }
}
