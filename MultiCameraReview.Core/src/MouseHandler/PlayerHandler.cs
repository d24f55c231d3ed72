namespace MultiCameraReview.Core.MouseHandler
{
    /// <summary>
    /// Mouse handler named by WrapperType.Mosaic.
    /// </summary>
    public class PlayerHandler
    {
    }
}
