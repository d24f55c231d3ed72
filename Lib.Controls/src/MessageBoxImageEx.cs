namespace Lib.Controls
{
    /// <summary>
    /// Icon shown in the extended message box.
    /// </summary>
    public enum MessageBoxImageEx
    {
        /// <summary>
        /// 情報
        /// </summary>
        Information,
        /// <summary>
        /// 警告
        /// </summary>
        Warning,
        /// <summary>
        /// エラー
        /// </summary>
        Error,
        /// <summary>
        /// Question (shown with the Information image)
        /// </summary>
        Question
    }
}
