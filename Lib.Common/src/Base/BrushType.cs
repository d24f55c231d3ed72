namespace Lib.Base
{
    /// <summary>
    /// Which brush a clip or story board is drawn with.
    /// </summary>
    public enum BrushType
    {
        Normal,
        Selected,
        NormalBrush,
        RedBrush,
        GreenBrush,
        BlueBrush,
        OrangeBrush,
    }
}
