/*
 * Marks a layout check result as not found when its horizontal or vertical neighbor is missing,
 * and returns the same object so calls can chain.
 */
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Extension
{
    public static class LayoutCheckResultExtension
    {
        public static LayoutCheckResult FixResult(this LayoutCheckResult result)
        {
            if (result.CellInfoHorizontal == null || result.CellInfoVertical == null)
            {
                result.IsFind = false;
            }
           
            return result;
        }
    }
}
