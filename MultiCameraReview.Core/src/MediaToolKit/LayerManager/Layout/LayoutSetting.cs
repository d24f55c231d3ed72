/*
 * Tracks a status for each grid cell, and decides and applies zooms where one source cell spreads
 * over its neighbors. CanZoomd filters the neighbors listed by LayoutCheckProtocol to free cells
 * and asks the shared MatchEngine for a layout. ApplyZoomeStatue uses the resulting
 * LayoutCheckResult to mark the covered cells, and RestoreZoomeStatue uses it to set them back to
 * Mapping. LayoutCheckProtocol must be assigned before any of these three runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.MatchProxy;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Layout
{
    public class LayoutSetting : Dictionary<CellInfo, CellStatues>
    {
        /// <summary>
        /// Locks this instance. A cell already present keeps its status, and the new value is
        /// dropped instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void Add(CellInfo cellInfo, CellStatues value)
        {
            if (ContainsKey(cellInfo))
                return;
            base.Add(cellInfo, value);
        }

        /// <summary>
        /// Static and synchronized, so calls lock on the type. Returns the cell zoomSpan steps
        /// away, with columns growing right and rows growing down, and does no bounds check. For
        /// example, column 2, row 3, span 1, TopLeft gives column 1, row 2. Self or any unlisted
        /// value returns the cell itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static CellInfoPostion GetCellInfoByPostion(CellInfo cellInfo, int zoomSpan, CellPostion postion)
        {
            switch (postion)
            {
                case CellPostion.Left:
                    return new CellInfoPostion(new CellInfo(cellInfo.ColumnIndex - zoomSpan, cellInfo.RowIndex),
                        CellPostion.Left);
                case CellPostion.Right:
                    return new CellInfoPostion(new CellInfo(cellInfo.ColumnIndex + zoomSpan, cellInfo.RowIndex),
                        CellPostion.Right);
                case CellPostion.Top:
                    return new CellInfoPostion(new CellInfo(cellInfo.ColumnIndex, cellInfo.RowIndex - zoomSpan),
                        CellPostion.Top);
                case CellPostion.Bottom:
                    return new CellInfoPostion(new CellInfo(cellInfo.ColumnIndex, cellInfo.RowIndex + zoomSpan),
                        CellPostion.Bottom);
                case CellPostion.TopLeft:
                    return new CellInfoPostion(
                        new CellInfo(cellInfo.ColumnIndex - zoomSpan, cellInfo.RowIndex - zoomSpan),
                        CellPostion.TopLeft);
                case CellPostion.TopRight:
                    return new CellInfoPostion(
                        new CellInfo(cellInfo.ColumnIndex + zoomSpan, cellInfo.RowIndex - zoomSpan),
                        CellPostion.TopRight);
                case CellPostion.BottomLeft:
                    return new CellInfoPostion(
                        new CellInfo(cellInfo.ColumnIndex - zoomSpan, cellInfo.RowIndex + zoomSpan),
                        CellPostion.BottomLeft);
                case CellPostion.BottomRight:
                    return new CellInfoPostion(
                        new CellInfo(cellInfo.ColumnIndex + zoomSpan, cellInfo.RowIndex + zoomSpan),
                        CellPostion.BottomRight);
                default:
                    return new CellInfoPostion(cellInfo, CellPostion.Self);
            }
        }

        public bool IsZoomed(KeyValuePair<CellInfo, CellStatues> item)
        {
            return item.Value == CellStatues.Zoomed;
        }

        private bool CheckStatues(CellStatues item)
        {
            return item != CellStatues.Zoomed && item != CellStatues.Refrenced;
        }

        public bool CanZoomd(CellInfo cellInfo, int zoomSpan, out LayoutCheckResult layoutCheckResult)
        {
            layoutCheckResult = null;
            List<CellInfoPostion> datasource = null;
            // Each neighbor's cell must already be a key here, or the dictionary indexer throws
            // KeyNotFoundException.
            datasource = LayoutCheckProtocol[cellInfo]
                .Where(
                    reference => CheckStatues(this[reference.CellInfo])).ToList();

            // Needs at least 2*zoomSpan-1 free neighbors: span 1 needs 1, span 2 needs 3. With
            // fewer, it returns false and leaves the result null.
            if (datasource.Count < (2 * zoomSpan) - 1)
            {
                return false;
            }

            // The shared engine is loaded with the candidates before it is asked to match; keep
            // this order.
            MatchEngine.Instance.InitailEngine(datasource);

            layoutCheckResult = MatchEngine.Instance.MatchPostions(cellInfo, zoomSpan);

            return layoutCheckResult.IsFind;
        }

        public void RestoreZoomeStatue(CellInfo zoomCell, CellStatues cellStatuesInfo,
            LayoutCheckResult zoomPostion)
        {
            // A null result changes nothing. Indexer writes add any cell not yet present, and a
            // cell in several roles keeps the last status written.
            if (zoomPostion != null)
            {
                this[zoomPostion.SourceData.CellInfo] = CellStatues.Mapping;
                this[zoomPostion.ResultData.CellInfo] = CellStatues.Mapping;
                this[zoomPostion.CellInfoHorizontal.CellInfo] = cellStatuesInfo;
                this[zoomPostion.CellInfoVertical.CellInfo] = cellStatuesInfo;

                // x is the cell at the result's position from zoomCell, or zoomCell itself; both x
                // and zoomCell end as Mapping.
                var x = FindZoomedCellInfo(zoomCell, zoomPostion.ResultData.CellPostion);

                if (x != zoomCell)
                    this[zoomCell] = CellStatues.Mapping;

                this[x] = CellStatues.Mapping;


                // Picks the neighbor whose position value equals the bitwise OR of the horizontal
                // and vertical position values. If there is none, that cell is left unchanged.
                var findPostion = LayoutCheckProtocol[x]
                    .FirstOrDefault(
                        o => (int) o.CellPostion ==
                             ((int) zoomPostion.CellInfoHorizontal.CellPostion |
                              (int) zoomPostion.CellInfoVertical.CellPostion));

                if (findPostion != null)
                {
                    this[findPostion.CellInfo] = CellStatues.Mapping;
                }
            }
        }

        private CellInfo FindZoomedCellInfo(CellInfo zoomCell, CellPostion zoomPostion)
        {
            return LayoutCheckProtocol.GetItemsByValue(zoomCell, zoomPostion) ?? zoomCell;
        }

        public void ApplyZoomeStatue(CellInfo zoomCell, CellStatues cellStatues, LayoutCheckResult zoomPostion)
        {
            if (zoomPostion != null)
            {
                // Same corner lookup as the restore, taken from zoomCell; without that corner
                // cell, nothing is marked.
                var findPostion = LayoutCheckProtocol[zoomCell].FirstOrDefault(
                    o => (int) o.CellPostion ==
                         ((int) zoomPostion.CellInfoHorizontal.CellPostion |
                          (int) zoomPostion.CellInfoVertical.CellPostion));

                if (findPostion == null)
                    return;
                this[findPostion.CellInfo] = cellStatues;
                this[zoomPostion.ResultData.CellInfo] = cellStatues;
                this[zoomPostion.CellInfoHorizontal.CellInfo] = cellStatues;
                this[zoomPostion.CellInfoVertical.CellInfo] = cellStatues;

                // The source is written last, so it ends as Zoomed even if it also appears in
                // another role.
                this[zoomPostion.SourceData.CellInfo] = CellStatues.Zoomed;
            }
        }

        /// <summary>
        /// Supplies each cell's positioned neighbors and resolves a cell by position for
        /// FindZoomedCellInfo.
        /// </summary>
        public LayoutCheckProtocol LayoutCheckProtocol { get; set; }
    }
}
