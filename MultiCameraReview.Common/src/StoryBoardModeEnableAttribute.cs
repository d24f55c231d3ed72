using MultiCameraReview.Core.Core;
using System;
using System.Collections.Generic;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Defines the <see cref="StoryBoardModeEnableAttribute" />
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class StoryBoardModeEnableAttribute : Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StoryBoardModeEnableAttribute" /> class.
        /// </summary>
        /// <param name="enableModeList"><see cref="ModeType"/> enableModeList。</param>
        public StoryBoardModeEnableAttribute(params ModeType[] enableModeList)
        {
            // Copied into a new list so later edits to the list do not touch the caller's array.
            this.EnableModeList = new List<ModeType>(enableModeList);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets 启用模式列表。
        /// </summary>
        public List<ModeType> EnableModeList { get; private set; }
        #endregion
    }
}
