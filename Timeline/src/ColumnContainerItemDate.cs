using System.Windows;
using System.Windows.Controls;

namespace Timeline
{
    /// <summary>
    /// Shows the label (its DataContext) of a column of a TimelineGridControlDate; its template is in Themes/Generic.xaml.
    /// </summary>
    public class ColumnContainerItemDate : Control
    {
        static ColumnContainerItemDate()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColumnContainerItemDate), new FrameworkPropertyMetadata(typeof(ColumnContainerItemDate)));
        }
    }
}
