/*
 * Gives the far edge of a grid row or column: its offset plus its rendered height or width, e.g.
 * offset 100 plus 50 gives 150, meaningful only after layout.
 */
using System.Windows.Controls;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Extension
{
    public static class DefinitionBaseExtension
    {
        public static double GetActualValue(this RowDefinition definition)
        {
            return definition.Offset + definition.ActualHeight;
        }

        public static double GetActualValue(this ColumnDefinition definition)
        {
            return definition.Offset + definition.ActualWidth;
        }
    }
}
