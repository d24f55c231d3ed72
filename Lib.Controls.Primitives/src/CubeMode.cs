namespace Lib.Controls.Primitives
{
    /// <summary>
    /// The face of a cube that is shown.
    /// </summary>
    public enum CubeMode
    {
        Front,
        Back,
        Left,
        Right,
        Top,
        Bottom,
    }
}
