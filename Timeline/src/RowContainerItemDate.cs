using System.Windows;
using System.Windows.Controls;

namespace Timeline
{
    /// <summary>
    /// Shows the label (its DataContext) of a row of a TimelineGridControlDate; its template is in Themes/Generic.xaml.
    /// </summary>
    public class RowContainerItemDate : Control
    {
        static RowContainerItemDate()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RowContainerItemDate), new FrameworkPropertyMetadata(typeof(RowContainerItemDate)));
        }
    }
}
