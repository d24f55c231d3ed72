/*
 * Declares an enum with exactly two values, Left and Right.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace TimelineGrid
{
    public enum VerticalPanelAlignment
    {
        Left,
        Right
    }
}
