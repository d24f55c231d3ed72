namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The corner of the element that carries the number badge.
    /// </summary>
    public enum PromptLayerNumberDirection
    {
        RightUp,
        RightDown,
        LeftUp,
        LeftDown,
    }
}
