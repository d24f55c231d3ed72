using System.Windows;
using System.Windows.Controls;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// A row of a TreeListView; Level (0 for the top rows) gives the indent through LevelToIndentConverter.
    /// </summary>
    public class TreeListViewItem : TreeViewItem
    {
        private int _level = -1;

        static TreeListViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewItem), new FrameworkPropertyMetadata(typeof(TreeListViewItem)));
        }

        public int Level
        {
            get
            {
                if (_level == -1)
                {
                    var parent = ItemsControlFromItemContainer(this) as TreeListViewItem;
                    _level = parent != null ? parent.Level + 1 : 0;
                }
                return _level;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }
    }
}
