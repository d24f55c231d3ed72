/*
 * DataGrid that generates DataGridRowEx rows, so that a Shift+left press on a row's CheckBox
 * clears that item's checked flag.
 */
namespace Lib.Controls.Primitives
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Lib.Base;

    public class DataGridEx : DataGrid
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataGridRowEx();
        }
    }

    public class DataGridRowEx : DataGridRow
    {
        /// <summary>
        /// Runs after the base handling, and only when Shift is the sole modifier held. The
        /// CheckBox is either the element under the mouse or its nearest visual ancestor. If the
        /// CheckBox's DataContext implements IDataGridRowIsChecked and IsChecked is true, it is set
        /// to false.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                var checkBox = Mouse.DirectlyOver as CheckBox ?? (Mouse.DirectlyOver as FrameworkElement).FindVisualParent<CheckBox>();
                if (checkBox != null)
                {
                    if (checkBox != null && checkBox.DataContext is IDataGridRowIsChecked rowIsChecked)
                    {
                        if (rowIsChecked.IsChecked)
                            rowIsChecked.IsChecked = false;
                    }
                }
            }
        }
    }
}
