/*
 * Keeps, for each CellInfo key, a list of CellInfoPostion entries, and can look up which key owns
 * a given cell at a given position. The public Add creates a key's list on first use. It then
 * appends the value only if the list lacks it and its cell passes Check. The list-typed Add is
 * hidden as protected, so outside callers must add through that filtered path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Layout
{
    public class LayoutCheckProtocol : Dictionary<CellInfo, List<CellInfoPostion>>
    {
        /// <summary>
        /// Synchronized on an instance method locks on this object, so concurrent Add calls cannot
        /// both create the list for the same new key.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Add(CellInfo cellInfo, CellInfoPostion value)
        {
            if (!ContainsKey(cellInfo)){
                Add(cellInfo, new List<CellInfoPostion>());
            }
            if (!this[cellInfo].Contains(value) && value.CellInfo.Check()) {
                this[cellInfo].Add(value);
            }
        }

        protected new void Add(CellInfo cellInfo, List<CellInfoPostion> value)
        {
            base.Add(cellInfo ,value);
        }

        #region Methods

        /// <summary>
        /// Scans keys in dictionary enumeration order and returns the first whose list has an entry
        /// matching both cell (by ==) and position; returns null when none matches.
        /// </summary>
        public CellInfo GetItemsByValue(CellInfo zoomCell,CellPostion zoomPostion)
        {
            return
               this.Where(item => item.Value.Any(o => o.CellInfo == zoomCell && o.CellPostion == zoomPostion))
                   .Select(item => item.Key).FirstOrDefault();
        }

        #endregion Methods
    }
}
