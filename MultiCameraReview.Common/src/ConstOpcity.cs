/*
 * Opacity values: 0.2 for a dimmed item and 1 for full opacity.
 */
namespace MultiCameraReview.Common
{
    public class ConstOpcity
    {
        public const double Gray = 0.2;  //灰色
        public const double UnGray = 1; //正常色
    }
}
