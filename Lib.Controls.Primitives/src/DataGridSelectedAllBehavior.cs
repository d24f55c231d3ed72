/*
 * Behavior that keeps item flags in step with a DataGrid's selection, for items implementing
 * IDataGridRowIsChecked or IDataGridRowSelected. IsSelectAll drives bulk changes: true checks
 * every item and selects all rows, false clears them, and null does nothing. Ctrl+A, a plain left
 * press and a Shift left release are watched through preview handlers that are hooked in
 * OnAttached and removed in OnDetaching. None of these handlers marks its event handled, so the
 * grid's own selection logic still runs. Dispatcher.BeginInvoke queues some steps until the
 * current event or property change has finished.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace Lib.Controls.Primitives
{
    public sealed class DataGridSelectedAllBehavior : Behavior<DataGrid>
    {
        public static readonly DependencyProperty IsSelectAllProperty =
            DependencyProperty.Register("IsSelectAll", typeof(bool?), typeof(DataGridSelectedAllBehavior), new PropertyMetadata(OnIsSelectAllCallback));

        public bool? IsSelectAll
        {
            get => (bool?) GetValue(IsSelectAllProperty);
            set => SetValue(IsSelectAllProperty, value);
        }

        private void OnIsSelectAllCallback(object newValue)
        {
            var isSelectAll = (bool?) newValue;
            if (isSelectAll == true)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    foreach (var item in AssociatedObject.Items)
                        if (item is IDataGridRowIsChecked isChecked)
                            isChecked.IsChecked = true;

                    AssociatedObject.SelectAll();
                }));
            }
            else if (isSelectAll == false && AssociatedObject != null)
            {
                // A change to false while Shift is held returns here, leaving flags and selection
                // as they are.
                if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    return;

                foreach (var item in AssociatedObject.Items)
                    if (item is IDataGridRowIsChecked isChecked)
                        isChecked.IsChecked = false;

                Dispatcher.BeginInvoke(new Action(() => { AssociatedObject.UnselectAll(); }));
            }
        }

        private static void OnIsSelectAllCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataGridSelectedAllBehavior) d).OnIsSelectAllCallback(e.NewValue);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewKeyDown += Source_PreviewKeyDown;
            AssociatedObject.PreviewMouseLeftButtonDown += Source_PreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp += AssociatedObject_PreviewMouseLeftButtonUp;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= Source_PreviewKeyDown;
            AssociatedObject.PreviewMouseLeftButtonDown -= Source_PreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp -= AssociatedObject_PreviewMouseLeftButtonUp;
            base.OnDetaching();
        }

        private void Source_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Control counts as held even alongside other modifiers. Only items implementing
            // IDataGridRowSelected are flagged.
            if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                foreach (var item in AssociatedObject.Items)
                    if (item is IDataGridRowSelected isRowSelected)
                        isRowSelected.IsDataGridRowSelected = true;
            }
        }

        private void Source_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // These are exact comparisons: Control alone or Shift alone skips the handler, while
            // no modifier or Control+Shift goes on.
            if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift)
                return;

            if (!(e.OriginalSource is FrameworkElement el) || DataGridRow.GetRowContainingElement(el) is not { } row)
                return;

            // The row must be the container this grid generated for its index. A row from another
            // grid, such as one nested in row details, fails this check.
            if (AssociatedObject.ItemContainerGenerator.ContainerFromIndex(row.GetIndex()) is not { } currentContainer)
                return;

            if (!Equals(currentContainer, row))
                return;

            // With zero or one item flagged, the click is left to the grid. Example: if A, B and C
            // are all flagged and B is clicked, the count is 3, so the selection is cleared and A
            // and C lose their flags while B keeps its flag.
            int rowCount = AssociatedObject.Items.OfType<IDataGridRowSelected>().Count(s => s.IsDataGridRowSelected);

            if (rowCount <= 1)
                return;

            AssociatedObject.UnselectAll();

            foreach (var item in AssociatedObject.Items)
                if (item != row.DataContext)
                    if (item is IDataGridRowSelected isRowSelected)
                        isRowSelected.IsDataGridRowSelected = false;
        }

        private void AssociatedObject_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Shift)
                return;

            // Copied to a list so that the restore below works from the selection as it stood at
            // release time.
            var selectedItems = AssociatedObject.SelectedItems.OfType<object>().ToList();

            foreach (var item in AssociatedObject.Items)
            {
                if (item is IDataGridRowIsChecked rowIsChecked)
                    rowIsChecked.IsChecked = false;

                if (item is IDataGridRowSelected isRowSelected)
                    isRowSelected.IsDataGridRowSelected = false;
            }

            // Queued so the flags are set again after the current mouse-up has finished routing.
            // In the end each previously selected item is flagged, and every other item is
            // unchecked and unflagged.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in selectedItems)
                    if (item is IDataGridRowSelected isRowSelected)
                        isRowSelected.IsDataGridRowSelected = true;
            }));
        }
    }
}
