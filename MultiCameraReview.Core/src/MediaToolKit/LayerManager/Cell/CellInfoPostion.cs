/*
 * Pairs a grid cell with its direction from another cell, as built by the layout neighbor lookup;
 * the debugger display shows both values.
 */
using System.Diagnostics;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Cell
{
    [DebuggerDisplay("CellInfo={CellInfo} CellPostion={CellPostion}")]
    public class CellInfoPostion
    {
        public CellInfoPostion()
        {
        }

        public CellInfoPostion(CellInfo cellInfo, CellPostion postion)
        {
            CellPostion = postion;
            CellInfo = cellInfo;
        }

        public CellInfo CellInfo { get; set; }

        public CellPostion CellPostion { get; set; }
    }
}
