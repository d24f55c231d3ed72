using System.Linq;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;
using NUnit.Framework;

namespace Tests.Core
{
    /// <summary>
    /// Zooming a cell of a layout page over its neighbours: LayoutSetting.CanZoomd asks the MatchEngine
    /// where the zoomed block can start.
    /// </summary>
    [TestFixture]
    public class MatchEngineTests
    {
        /// <summary>
        /// An empty page of columns x rows with the zoom candidates of every cell, as PlayerLayerManager
        /// builds them on each layout update.
        /// </summary>
        private static LayoutSetting Page(int columns, int rows)
        {
            var setting = new LayoutSetting { LayoutCheckProtocol = new LayoutCheckProtocol() };
            for (var row = 0; row < rows; row++)
            {
                for (var column = 0; column < columns; column++)
                {
                    var cell = new CellInfo(column, row);
                    setting.Add(cell, CellStatues.Empty);
                    foreach (var postion in new[] { CellPostion.Left, CellPostion.Right, CellPostion.Top, CellPostion.Bottom,
                        CellPostion.TopLeft, CellPostion.TopRight, CellPostion.BottomLeft, CellPostion.BottomRight })
                    {
                        setting.LayoutCheckProtocol.Add(cell, LayoutSetting.GetCellInfoByPostion(cell, 1, postion));
                    }
                    setting.LayoutCheckProtocol[cell].RemoveAll(o => o.CellInfo.ColumnIndex >= columns || o.CellInfo.RowIndex >= rows);
                }
            }
            return setting;
        }

        [Test]
        public void TopLeftCell_ZoomsOverTheBlockItStarts()
        {
            var page = Page(2, 2);
            LayoutCheckResult result;

            Assert.IsTrue(page.CanZoomd(new CellInfo(0, 0), 1, out result));
            Assert.AreEqual(new CellInfo(0, 0), result.ResultData.CellInfo);

            page.ApplyZoomeStatue(new CellInfo(0, 0), CellStatues.Refrenced, result);
            Assert.AreEqual(CellStatues.Zoomed, page[new CellInfo(0, 0)]);
            Assert.AreEqual(3, page.Values.Count(v => v == CellStatues.Refrenced));
        }

        [Test]
        public void BottomRightCell_ZoomsUpAndLeft_AndMiddleCellOfTheTopRowGrowsDown()
        {
            LayoutCheckResult result;

            Assert.IsTrue(Page(2, 2).CanZoomd(new CellInfo(1, 1), 1, out result));
            Assert.AreEqual(new CellInfo(0, 0), result.ResultData.CellInfo);

            Assert.IsTrue(Page(3, 3).CanZoomd(new CellInfo(1, 0), 1, out result));
            Assert.AreEqual(new CellInfo(1, 0), result.ResultData.CellInfo);
        }

        [Test]
        public void CellWhoseNeighboursAreTaken_CannotZoom()
        {
            var page = Page(2, 2);
            LayoutCheckResult result;
            page.CanZoomd(new CellInfo(0, 0), 1, out result);
            page.ApplyZoomeStatue(new CellInfo(0, 0), CellStatues.Refrenced, result);

            Assert.IsFalse(page.CanZoomd(new CellInfo(1, 1), 1, out result));
        }
    }
}
