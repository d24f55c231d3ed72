/*
 * Finds, for a bottom-right zoom of a cell, two neighbours in CheckList: the cell one row up in
 * the same column and the cell one column to the left in the same row. It overrides
 * MatchSearcherBase and reports CellPostion.BottomRight.
 */
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;
using System.Linq;
namespace MultiCameraReview.Core.MediaToolKit.LayerManager.MatchProxy
{
    /// <summary>
    /// 右下方向上的查值器
    /// </summary>
    public class BottomRightSearcher : MatchSearcherBase
    {

        protected override void ComputeResultData(ref LayoutCheckResult checkResult, CellInfoPostion cellInfo)
        {
            // Either lookup gives null when CheckList has no such cell; for column 2, row 3 it
            // looks for column 2, row 2 and column 1, row 3.
            checkResult.CellInfoHorizontal = CheckList.FirstOrDefault(o => o.CellInfo.ColumnIndex == cellInfo.CellInfo.ColumnIndex && o.CellInfo.RowIndex == cellInfo.CellInfo.RowIndex - 1);
            checkResult.CellInfoVertical = CheckList.FirstOrDefault(o => o.CellInfo.ColumnIndex == cellInfo.CellInfo.ColumnIndex - 1 && o.CellInfo.RowIndex == cellInfo.CellInfo.RowIndex);
        }

        public override CellPostion CellPostion
        {
            get
            { return CellPostion.BottomRight; }
        }
    }
}
