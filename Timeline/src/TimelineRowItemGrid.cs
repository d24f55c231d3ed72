using System.Windows;
using System.Windows.Controls;

namespace Timeline
{
    /// <summary>
    /// Shows a row (horizontal) grid line of a TimelineGridControl; its template is in Themes/Generic.xaml.
    /// </summary>
    public class TimelineRowItemGrid : Control
    {
        static TimelineRowItemGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelineRowItemGrid), new FrameworkPropertyMetadata(typeof(TimelineRowItemGrid)));
        }
    }
}
