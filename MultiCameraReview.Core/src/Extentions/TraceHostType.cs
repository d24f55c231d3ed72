namespace MultiCameraReview.Core.Extentions
{
    /// <summary>
    /// Names ten categories of WPF trace output that a caller can select.
    /// </summary>
    public enum TraceHostType
    {
        Animation,
        DataBinding,
        DependencyProperty,
        Documents,
        Freezable,
        HwndHost,
        Markup,
        NameScope,
        ResourceDictionary,
        Shell
    }
}
