namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The way a cube or flip control turns.
    /// </summary>
    public enum RotationDirection
    {
        Up,
        Down,
        Left,
        Right,
    }
}
