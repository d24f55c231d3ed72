namespace MultiCameraReview.Common
{
    using System;

    /// <summary>
    /// Defines the <see cref="MultiReviewUserManualAttribute" />
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class MultiReviewUserManualAttribute : Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiReviewUserManualAttribute" /> class.
        /// </summary>
        /// <param name="fileName">The fileName<see cref="string"/></param>
        public MultiReviewUserManualAttribute(string fileName)
        {
            // Stored as given; whether it is a relative or absolute path is left to the reader of
            // the attribute.
            this.FileName = fileName;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the FileName
        /// </summary>
        public string FileName { get; private set; }

        #endregion
    }
}
