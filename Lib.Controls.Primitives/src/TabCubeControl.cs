/*
 * Holds TabCubeItem children declared in XAML in a list created on first access, with a change
 * handler attached at creation; its look comes from a theme style keyed to this type.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Child elements written inside the control in XAML are added to Items.
    /// </summary>
    [ContentProperty("Items")]
    public class TabCubeControl : Control
    {
        static TabCubeControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabCubeControl), new FrameworkPropertyMetadata(typeof(TabCubeControl)));
        }
        #region 选项卡集合

        private ObservableCollection<TabCubeItem> _items;
        public Collection<TabCubeItem> Items
        {
            get
            {
                // The first read creates the list and subscribes once; later reads return the same
                // instance.
                if (_items == null)
                {
                    _items = new ObservableCollection<TabCubeItem>();
                    _items.CollectionChanged += Items_CollectionChanged;
                }
                return _items;
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                //在添加时
                case NotifyCollectionChangedAction.Add: break;
            }
        }

        #endregion
    }
}
