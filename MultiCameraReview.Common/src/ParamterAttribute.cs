using System;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Defines the <see cref="ParamterAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ParamterAttribute : Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ParamterAttribute"/> class.
        /// </summary>
        /// <param name="columns">
        /// The columns.
        /// </param>
        /// <param name="rows">
        /// The rows.
        /// </param>
        /// <param name="zoomedOffset">
        /// The zoomed offset.
        /// </param>
        /// <param name="zoomedCount">
        /// The zoomed count.
        /// </param>
        /// <param name="zoomedIndex">
        /// The zoomed index.
        /// </param>
        public ParamterAttribute(int columns, int rows, int zoomedOffset, int zoomedCount, params int[] zoomedIndex)
        {
            // Grid size for the layout this attribute decorates;
            // PlayerConfigurationPage.AdapterData copies Rows and Columns into its RowCount and
            // ColumnCount.
            this.Columns = columns;
            this.Rows = rows;
            // Zoom values are stored as given with no range check against the grid size.
            this.ZoomedOffset = zoomedOffset;
            this.ZoomedCount = zoomedCount;
            // The params array is kept by reference; with no indexes it is an empty array, not
            // null.
            this.ZoomedIndex = zoomedIndex;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the columns.
        /// </summary>
        public int Columns { get; private set; }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        public int Rows { get; private set; }

        /// <summary>
        /// Gets the zoomed count.
        /// </summary>
        public int ZoomedCount { get; private set; }

        /// <summary>
        /// Gets the zoomed offset.
        /// </summary>
        public int ZoomedOffset { get; private set; }

        /// <summary>
        /// Gets or sets the zoomed index.
        /// </summary>
        public int[] ZoomedIndex { get; set; }

        #endregion
    }
}
