namespace Lib.Controls.Primitives
{
    /// <summary>
    /// How checking an item of a check tree spreads to its parent and children.
    /// </summary>
    public enum TreeViewCheckType
    {
        Default,
        DefaultWithOutChildMultiple,
        DefaultWithOutChildMultipleWithSingle,
        DefaultWithOutParentUnchecked,
        Single,
        SingleForCascade,
    }
}
