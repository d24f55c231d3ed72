using System.Windows;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Places a prompt inside its adorner: gets the space of the adorned element and the prompt's
    /// size, returns the prompt's rectangle.
    /// </summary>
    public delegate Rect CustomPromptPlacementCallback(Size availableSize, Size promptSize);
}
