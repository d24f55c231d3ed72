namespace MultiCameraReview.Common
{
    using System;

    /// <summary>
    /// Defines the <see cref="StepAttribute"/> 步骤页面类型。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StepAttribute : Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StepAttribute"/> class.
        /// </summary>
        /// <param name="stepContent">
        /// The stepContent.
        /// </param>
        public StepAttribute(Type stepContent)
        {
            // Page type shown for the decorated enum step; no check that it is a control type.
            this.StepContent = stepContent;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the stepContent.
        /// </summary>
        public Type StepContent { get; private set; }
        #endregion
    }
}
