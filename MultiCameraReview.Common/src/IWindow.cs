namespace MultiCameraReview.Common
{
    using MultiCameraReview.Core.Core;

    /// <summary>
    /// Represents a interacting window in program
    /// </summary>
    /// <typeparam name="TResult">Return type</typeparam>
    public interface IWindow<TResult> : ICloseWindow<TResult>
    {
        /// <summary>
        /// Window caption text
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Defines the possible return values for a dialog box.
        /// </summary>
        MultiCameraReview.Core.Core.DialogResults DialogResult { get; }

        /// <summary>
        /// Window width
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Window height
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Sets the result of the window interacting opreation(used for inter model interactive window call result processing).
        /// </summary>
        void SetDialogResult(DialogResults result);
    }
}
