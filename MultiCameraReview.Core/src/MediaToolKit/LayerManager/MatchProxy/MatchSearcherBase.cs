/*
 * Base for position-specific searchers; each subclass names a CellPostion and records the
 * neighbours it cares about. FinderResult asks LayoutSetting for the cell at that position
 * relative to the given cell and zoom span. It then checks whether the check list holds a cell at
 * the same row and column. On a hit, the subclass fills the neighbours, FixResult adjusts the
 * result, and a still-found result is swapped for the position named by ReplaceCellsAttribute. Two
 * concrete searchers follow: TopLeft looks right and below, TopRight looks left and below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Extentions;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Extension;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.MatchProxy
{
    public abstract class MatchSearcherBase
    {
        #region Fields

        /// <summary>
        /// Null until InitialEngine stores the caller's list reference; the list is not copied.
        /// </summary>
        private List<CellInfoPostion> _checkList;

        #endregion Fields

        #region Properties

        public abstract CellPostion CellPostion { get; }

        protected List<CellInfoPostion> CheckList
        {
            // Throws NoInitialEngineException instead of returning null, so using a searcher
            // before InitialEngine fails at the first CheckList access.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                if (_checkList == null){
                    throw new NoInitialEngineException();
                }
                return _checkList;
            }
        }

        #endregion Properties

        #region Methods

        protected abstract void ComputeResultData(ref LayoutCheckResult checkResult,
                                                  CellInfoPostion cellInfo);

        public void InitialEngine(List<CellInfoPostion> list)
        {
            _checkList = list;
        }

        public LayoutCheckResult FinderResult(CellInfo cellInfo, int zoomSpan)
        {
            var tmpCell = LayoutSetting.GetCellInfoByPostion(cellInfo, zoomSpan, CellPostion);

            // The source is tagged Self. The result initially points at the candidate, so even a
            // not-found result carries it.
            var result = new LayoutCheckResult(new CellInfoPostion(cellInfo, CellPostion.Self), tmpCell);

            // Matches on row and column indexes only, not on reference or position, so any
            // check-list entry at that grid cell counts.
            if (CheckList.Any(o => o.CellInfo.ColumnIndex == tmpCell.CellInfo.ColumnIndex
                                       && o.CellInfo.RowIndex == tmpCell.CellInfo.RowIndex))
            {
                result.IsFind = true;
                ComputeResultData(ref result, tmpCell);
                // IsFind is tested again after FixResult, so only results still marked found are
                // passed to the replacement step.
                result.FixResult();
                if (result.IsFind){
                    AddapterBestResult(ref result);
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up the replacement position on the result's ReplaceCellsAttribute. Fat is handled
        /// specially: a Top horizontal neighbour plus a Left vertical neighbour picks the TopLeft
        /// entry; anything else reverts to the source cell.
        /// </summary>
        private void AddapterBestResult(ref LayoutCheckResult checkResult)
        {
            CellPostion postion = checkResult.ResultData.CellPostion.GetEnumCustermAttribute<ReplaceCellsAttribute>().ReplaceCell;
            if (postion == CellPostion.Fat){
                if (checkResult.CellInfoHorizontal.CellPostion == CellPostion.Top
                    && checkResult.CellInfoVertical.CellPostion == CellPostion.Left){
                    // ResultData becomes null when the check list holds no entry at TopLeft.
                    checkResult.ChangeResultData(CheckList.FirstOrDefault(o => o.CellPostion == CellPostion.TopLeft));
                    return;
                }
                checkResult.ChangeResultData(checkResult.SourceData);
                return;
            }
                // Takes the first check-list entry at the replacement position, or null if there
                // is none.
                checkResult.ChangeResultData(CheckList.FirstOrDefault(o => o.CellPostion == postion));
        }

        #endregion Methods
    }

    /// <summary>
    /// Searcher whose neighbours are to the right and below. For a candidate at row 2, column 3, it
    /// looks for row 2, column 4 horizontally and row 3, column 3 vertically.
    /// </summary>
    public class TopLeftSearcher : MatchSearcherBase
    {
        #region Properties

        public override CellPostion CellPostion => CellPostion.TopLeft;

        #endregion Properties

        #region Methods

        protected override void ComputeResultData(ref LayoutCheckResult checkResult,
                                                  CellInfoPostion cellInfo)
        {
            checkResult.CellInfoHorizontal = CheckList.FirstOrDefault(o => o.CellInfo.ColumnIndex ==
                cellInfo.CellInfo.ColumnIndex + 1 && o.CellInfo.RowIndex == cellInfo.CellInfo.RowIndex);
            checkResult.CellInfoVertical =
                CheckList.FirstOrDefault(o => o.CellInfo.ColumnIndex == cellInfo.CellInfo.ColumnIndex &&
                    o.CellInfo.RowIndex == cellInfo.CellInfo.RowIndex + 1);
        }

        #endregion Methods
    }

    /// <summary>
    /// Mirror of the TopLeft searcher that looks left instead of right. For a candidate at row 2,
    /// column 3, it checks row 2, column 2 and row 3, column 3.
    /// </summary>
    public class TopRightSearcher : MatchSearcherBase
    {
        #region Properties

        public override CellPostion CellPostion => CellPostion.TopRight;

        #endregion Properties

        #region Methods

        protected override void ComputeResultData(ref LayoutCheckResult checkResult,
                                                  CellInfoPostion cellInfo)
        {
            checkResult.CellInfoHorizontal = CheckList.FirstOrDefault(o => o.CellInfo.ColumnIndex ==
                cellInfo.CellInfo.ColumnIndex - 1 && o.CellInfo.RowIndex == cellInfo.CellInfo.RowIndex);
            checkResult.CellInfoVertical =
                CheckList.FirstOrDefault(o => o.CellInfo.ColumnIndex == cellInfo.CellInfo.ColumnIndex &&
                    o.CellInfo.RowIndex == cellInfo.CellInfo.RowIndex + 1);
        }

        #endregion Methods
    }
    /// <summary>
    /// Thrown by CheckList when InitialEngine was never called on that searcher.
    /// </summary>
    public class NoInitialEngineException : Exception
    {
        public NoInitialEngineException() : base("No call the InitialEngine method") { }
    }
}
