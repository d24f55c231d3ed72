/*
 * Attribute storing one CellPostion value exactly as passed to its constructor; no AttributeUsage
 * limits where it may be applied.
 */
using System;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// 指定一个Buffer帧要 替换另一个帧 补帧
    /// </summary>
    public class ReplaceCellsAttribute:Attribute
    {
        public ReplaceCellsAttribute(CellPostion refrenceCells)
        {
            ReplaceCell = refrenceCells;
        }

        public CellPostion ReplaceCell { get; private set; }
    }
}
