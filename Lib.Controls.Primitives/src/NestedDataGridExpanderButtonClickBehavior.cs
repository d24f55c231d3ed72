/*
 * Behavior for a row-details toggle button inside a DataGrid row. Checking it scrolls the row's
 * item into view in the nearest ancestor DataGrid and shows the row details, and unchecking it
 * collapses them. Nothing happens when the button is not inside a DataGridRow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using Lib.Base;

namespace Lib.Controls.Primitives
{
    public class NestedDataGridExpanderButtonClickBehavior : Behavior<ToggleButton>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Click += AssociatedObject_Click;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Click -= AssociatedObject_Click;
            base.OnDetaching();
        }

        private void AssociatedObject_Click(object sender, RoutedEventArgs e)
        {
            var button = (ToggleButton) e.Source;
            // The row is found from the button itself, so with nested grids it is the innermost
            // row that holds the button.
            var scrollItem = DataGridRow.GetRowContainingElement(button);
            if (button.IsChecked == true)
            {
                if (scrollItem != null)
                {
                    var grid = button.FindVisualParent<DataGrid>();
                    grid.ScrollIntoView(scrollItem.DataContext);
                    scrollItem.DetailsVisibility = Visibility.Visible;
                }
            }
            else if (scrollItem != null)
            {
                scrollItem.DetailsVisibility = Visibility.Collapsed;
            }
        }
    }
}
