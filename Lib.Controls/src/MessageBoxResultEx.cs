namespace Lib.Controls
{
    /// <summary>
    /// How the extended message box was closed.
    /// </summary>
    public enum MessageBoxResultEx
    {
        /// <summary>
        /// OKを押されて終了。
        /// </summary>
        Ok,
        /// <summary>
        /// キャンセルボタンを押されて終了。
        /// </summary>
        Cancel,
        /// <summary>
        /// NOを押されて終了。
        /// </summary>
        No,
        /// <summary>
        /// どのボタンも押されずに終了。
        /// </summary>
        None
    }
}
