namespace MultiCameraReview.Common
{
    /// <summary>
    /// 页面项编辑实体
    /// 监听者必须实现编辑所需获取的属性。
    /// </summary>
    public class PageItemEditeParameter
    {
        /// <summary>
        /// 编辑的显示名称
        /// </summary>
        public string EditValue { get; private set; }

        /// <summary>
        /// 页面TAB标识
        /// </summary>
        public Message.PageType Identifier { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageItemEditeParameter"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="editValue">The edit value.</param>
        public PageItemEditeParameter(MultiCameraReview.Common.Message.PageType identifier, string editValue)
        {
            // Carries the new display name for one page tab, keyed by its page type.
            this.EditValue = editValue;
            this.Identifier = identifier;
        }
    }
}
