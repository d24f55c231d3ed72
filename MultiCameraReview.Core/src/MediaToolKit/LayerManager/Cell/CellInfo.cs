/*
 * Holds a grid position as a column and row index, compares cells by value and shifts them with
 * arithmetic operators. The int operators build a temporary cell with the same number in both
 * indices, then hand off to the cell-versus-cell operators. Those change the left operand's
 * indices in place and return that same instance, so ++ and -- also alter the existing object.
 */
using System;
using System.Diagnostics;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Cell
{
    [DebuggerDisplay("ColumnIndex={ColumnIndex} RowIndex={RowIndex}")]
    public class CellInfo
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }

        public CellInfo(int columnIndex, int rowIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        /// <summary>
        /// Puts one value in both indices, so the int operators move a cell diagonally: column 3
        /// row 5 plus 2 becomes column 5 row 7.
        /// </summary>
        private CellInfo(int index) : this(index, index)
        {
        }

        public CellInfo()
        {
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base
            // CellInfo with the same indices.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((CellInfo)obj);
        }

        public static bool operator ==(CellInfo a, CellInfo b)
        {
            var nullB = false;
            var nullA = false;
            if (ReferenceEquals(a, null))
            {
                nullA = true;
            }

            if (ReferenceEquals(b, null))
            {
                nullB = true;
            }

            // Two nulls are equal and one null is unequal; only two non-null cells reach the value
            // comparison.
            if (nullA && !nullB)
            {
                return false;
            }
            if (!nullA && nullB)
            {
                return false;
            }
            if (nullA)
            {
                return true;
            }

            return a.Equals(b);
        }

        public static bool operator !=(CellInfo a, CellInfo b)
        {
            return !(a == b);
        }

        public static CellInfo operator +(CellInfo cellInfo, int offset)
        {
            return cellInfo + (new CellInfo(offset));
        }

        /// <summary>
        /// Changes and returns the left operand; the right one is only read.
        /// </summary>
        public static CellInfo operator +(CellInfo cellInfo, CellInfo offset)
        {
            cellInfo.RowIndex += offset.RowIndex;
            cellInfo.ColumnIndex += offset.ColumnIndex;
            return cellInfo;
        }

        public static CellInfo operator -(CellInfo cellInfo, int offset)
        {
            return cellInfo - (new CellInfo(offset));
        }

        public static CellInfo operator -(CellInfo cellInfo, CellInfo offset)
        {
            cellInfo.RowIndex -= offset.RowIndex;
            cellInfo.ColumnIndex -= offset.ColumnIndex;
            return cellInfo;
        }

        public static CellInfo operator ++(CellInfo cellInfo)
        {
            return cellInfo + 1;
        }

        public static CellInfo operator --(CellInfo cellInfo)
        {
            return cellInfo - 1;
        }

        public override string ToString()
        {
            return $"ColumnIndex={ColumnIndex} RowIndex={RowIndex}";
        }

        /// <summary>
        /// True only when both indices are zero or above.
        /// </summary>
        public bool Check()
        {
            return RowIndex >= 0 && ColumnIndex >= 0;
        }

        protected bool Equals(CellInfo other)
        {
            return RowIndex == other.RowIndex && ColumnIndex == other.ColumnIndex;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Joins the digits with no separator, so equal cells get equal hashes, while
                // column 1 row 23 and column 12 row 3 both hash the string "123".
                return $"{ColumnIndex}{RowIndex}".GetHashCode();
            }
        }
    }
}
