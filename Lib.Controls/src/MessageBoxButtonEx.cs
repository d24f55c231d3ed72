namespace Lib.Controls
{
    /// <summary>
    /// Button sets for the extended message box.
    /// </summary>
    public enum MessageBoxButtonEx
    {
        /// <summary>
        /// OKボタンのみ
        /// </summary>
        Ok = 0,
        /// <summary>
        /// OKとCancelボタンの表示
        /// </summary>
        OkCancel,
        /// <summary>
        /// OKとNoと通常のCancelボタンの表示
        /// </summary>
        OkNoCancel,
        /// <summary>
        /// YesとNoボタンの表示
        /// </summary>
        YesNo,
        /// <summary>
        /// Yesボタンのみ
        /// </summary>
        Yes
    }
}
