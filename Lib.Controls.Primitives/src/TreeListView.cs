using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// A normal treelist functions like a normal explorer/file system view
    /// Except where a normal treeview has one treeview column codes you, a treelist allows multiple columns to be
    /// set and defined in xaml
    /// </summary>
    public class TreeListView : TreeView
    {
        /// <summary>
        /// Define columns to be set in the xaml
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(GridViewColumnCollection), typeof(TreeListView));

        /// <summary>
        /// Sets whether its possible to reorder the columns in the treelist view.
        /// </summary>
        public static readonly DependencyProperty AllowsColumnReorderProperty =
            DependencyProperty.Register("AllowsColumnReorder", typeof(bool), typeof(TreeListView), new UIPropertyMetadata(true));

        /// <summary>
        /// Gets the columns nested inside the treelist, so that they can be represented in xaml as a nested element
        /// </summary>
        public GridViewColumnCollection Columns
        {
            get { return (GridViewColumnCollection)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public bool AllowsColumnReorder
        {
            get { return (bool)GetValue(AllowsColumnReorderProperty); }
            set { SetValue(AllowsColumnReorderProperty, value); }
        }

        static TreeListView()
        {
            // Points the default style lookup at TreeListView's own style instead of the inherited
            // TreeView style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
        }
        public TreeListView()
        {
            // Each instance gets its own collection here, because the property registration
            // supplies no default collection.
            Columns = new GridViewColumnCollection();
        }
        // Create or identify the element used to display a given item.
        /// <summary>
        /// Creates treelistview item overide to support new typ
        /// </summary>
        /// <returns>tree list view item</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every generated row is a TreeListViewItem, so rows use the derived item type rather
            // than a plain TreeViewItem.
            return new TreeListViewItem();
        }

        // Determine if the specified item is (or is eligible to be) its own container.
        /// <summary>
        /// Returns if the item is its own container override
        /// </summary>
        /// <param name="item">checks this item if its itsowncontainer is a treelistviewitem</param>
        /// <returns>if item is treelistviewitem returns true</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already TreeListViewItem instances are shown directly. Any other item
            // is wrapped in a new container.
            return (item is TreeListViewItem);
        }
    }
}
