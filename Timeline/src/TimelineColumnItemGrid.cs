using System.Windows;
using System.Windows.Controls;

namespace Timeline
{
    /// <summary>
    /// Shows a column (vertical) grid line of a TimelineGridControl; its template is in Themes/Generic.xaml.
    /// </summary>
    public class TimelineColumnItemGrid : Control
    {
        static TimelineColumnItemGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelineColumnItemGrid), new FrameworkPropertyMetadata(typeof(TimelineColumnItemGrid)));
        }
    }
}
