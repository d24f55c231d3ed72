namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The buttons an adorner message box shows.
    /// </summary>
    public enum AdornerMessageBoxButtonEx
    {
        Ok,
        OkCancel,
    }
}
