/*
 * Flags enum for cell positions. Each side sits in its own hexadecimal digit, and corners combine
 * two sides. The attributes give each member an index, whether it can act as a source, the cells
 * it replaces and, for corners, a searcher proxy type.
 */
using System;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.MediaToolKit.LayerManager.MatchProxy;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Cell
{
    [Flags]
    public enum CellPostion
    {
        /// <summary>
        /// Single sides and Self all carry index -1 and cannot be a source.
        /// </summary>
        [Index(-1,false)]
        [EnableToSource(false)]
        [ReplaceCells(Self)]
        Left =0x0001,
        [Index(-1, false)]
        [EnableToSource(false)]
        [ReplaceCells(Self)]
        Right = 0x0010,
        [Index(-1, false)]
        [EnableToSource(false)]
        [ReplaceCells(Self)]
        Top = 0x0100,
        [Index(-1, false)]
        [EnableToSource(false)]
        [ReplaceCells(Self)]
        Bottom = 0x1000,


        /// <summary>
        /// Self is zero, so HasFlag(Self) is true for every value.
        /// </summary>
        [Index(-1, false)]
        [EnableToSource(false)]
        [ReplaceCells(Self)]
        Self = 0X0000,


        /// <summary>
        /// TopLeft is 0x0101 and replaces Fat, the same as BottomRight.
        /// </summary>
        [Index(4,true)]
        [EnableToSource(true)]
        [ReplaceCells(Fat)]
        [Proxy(typeof(TopLeftSearcher))]
        TopLeft =  Top | Left,
        /// <summary>
        /// The corners take indexes 4, 3, 2 and 1 in order.
        /// </summary>
        [Index(3, false)]
        [EnableToSource(true)]
        [ReplaceCells(Top)]
        [Proxy(typeof(TopRightSearcher))]
        TopRight = Top | Right,
        [Index(2, true)]
        [EnableToSource(true)]
        [ReplaceCells(Left)]
        [Proxy(typeof(BottomLeftSearcher))]
        BottomLeft =  Bottom | Left,
        [Index(1, false)]
        [EnableToSource(true)]
        [ReplaceCells(Fat)]
        [Proxy(typeof(BottomRightSearcher))]
        BottomRight = Bottom | Right,
        /// <summary>
        /// Fat is 0x1111 and carries no attributes, so attribute lookups on it find none.
        /// </summary>
        Fat = Top | Bottom | Left | Right,
    }
}
