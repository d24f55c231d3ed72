/*
 * Holds the outcome of one layout match. It carries the source cell, the chosen result cell, the
 * horizontal and vertical neighbours a searcher found, and a found flag.
 */
using System.Diagnostics;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Layout
{
    [DebuggerDisplay("IsFind={IsFind}")]
    public class LayoutCheckResult
    {
        #region Constructors

        /// <summary>
        /// SourceData starts as the cell being matched and ResultData as the candidate; searchers
        /// may later overwrite ResultData.
        /// </summary>
        public LayoutCheckResult(CellInfoPostion sourceCellInfo, CellInfoPostion tmpResultCellInfo)
        {
            SourceData = sourceCellInfo;
            ResultData = tmpResultCellInfo;
        }

        public LayoutCheckResult() {}

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Filled by a searcher's ComputeResultData from the check list; left null when no
        /// neighbour sits at the expected row and column.
        /// </summary>
        public CellInfoPostion CellInfoHorizontal { get; set; }

        public CellInfoPostion CellInfoVertical { get; set; }

        public CellInfoPostion ResultData { get; set; }

        public CellInfoPostion SourceData { get; set; }

        public bool IsFind { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the result to the source cell, discarding any candidate or replacement.
        /// </summary>
        public void ChangeResultData()
        {
            ResultData = SourceData;
        }

        public void ChangeResultData(CellInfoPostion cellInfoPostion)
        {
            ResultData = cellInfoPostion;
        }


        #endregion Methods
    }
}
