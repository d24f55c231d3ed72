namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The button the user pressed in an adorner message box.
    /// </summary>
    public enum AdornerMessageBoxResult
    {
        Ok,
        Cancel,
    }
}
