/*
 * Lays out a grid with one ClipBarItem per ClipBarItemInfo in BarItems. Each column's star width
 * is proportional to its clip's duration in fields. Assigning a new BarItems value runs a static
 * callback that clears and rebuilds the columns and children. Adding or removing items in the
 * collection already assigned does not run it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lib.LinXApi;
using MCRTimeline.Model;

namespace MCRTimeline.Controls
{
    /// <summary>
    /// Interaction logic for ClipBar.xaml
    /// </summary>
    public partial class ClipBar : UserControl
    {
        #region Events/Delegates

        /// <summary>
        /// The callback fires when the property is assigned a different collection.
        /// </summary>
        public static readonly DependencyProperty BarItemsProperty =
                DependencyProperty.Register("BarItems",typeof(ObservableCollection<ClipBarItemInfo>), typeof(ClipBar), new PropertyMetadata(ClipDragSliderBarItemsChangedCallback));
        
        #endregion Events/Delegates

        #region Construction
        public ClipBar()
        {
            InitializeComponent();
        }
        #endregion Construction


        #region Properties

        public ObservableCollection<ClipBarItemInfo> BarItems
        {
            get { return (ObservableCollection<ClipBarItemInfo>)GetValue(BarItemsProperty); }
            set { SetValue(BarItemsProperty, value); }
        }

        #endregion Properties

        #region Event Handlers

        private static void ClipDragSliderBarItemsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //if we have no ObservableCollection<ClipBarItemInfo> then set the visibility to collapsed
            ClipBar cb = d as ClipBar;
            if (cb == null) { return; }

            ObservableCollection<ClipBarItemInfo> itemList = e.NewValue as ObservableCollection<ClipBarItemInfo>;
            // Collapsing first means a null value leaves the bar hidden.
            cb.Visibility = Visibility.Collapsed;
            if (itemList == null) { return; }
            
            //if we have an ObservableCollection<ClipBarItemInfo> then set the visibility to visible
            cb.Visibility = Visibility.Visible;

            // Old columns and children are removed before the rebuild. An empty list therefore
            // leaves a visible bar with an empty grid.
            cb.gridContainer.Children.Clear();
            cb.gridContainer.ColumnDefinitions.Clear();

            if (itemList.Count == 0) { return; }

            //Don't go over the out point of the last clip
            ClipBarItemInfo lastItem = itemList.Last();
            // The shortened out point is kept locally so the caller's last item is not changed.
            var lastOut = lastItem.TcOutTimeCode.SubtractFrames(1);
            // Sums all durations, using the last clip's out point moved back one frame. Example:
            // durations of 100 and 50 fields give a sum of 150.
            long sumFields = itemList.Sum(x => (object.ReferenceEquals(x, lastItem) ? lastOut : x.TcOutTimeCode).SubtractTimeCode(x.TcInTimeCode).TotalFields);

            for(int i=0;i<itemList.Count;i++)
            {
                ClipBarItemInfo item = itemList[i];
                // The fraction of the total for this clip. In the example above, the columns get
                // 100/150 ≈ 0.67 and 50/150 ≈ 0.33 star.
                double width = (double)(object.ReferenceEquals(item, lastItem) ? lastOut : item.TcOutTimeCode).SubtractTimeCode(item.TcInTimeCode).TotalFields / (double)sumFields;
                ColumnDefinition columnDefinition = new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) };
                cb.gridContainer.ColumnDefinitions.Add(columnDefinition);

                // Each info object gets its own ClipBarItem.
                ClipBarItem clipBarItem = new ClipBarItem(item);
                cb.gridContainer.Children.Add(clipBarItem);
                // Column i matches the column definition added for the same item, so children and
                // columns stay in list order.
                Grid.SetColumn(clipBarItem, i);
            }
        }        

        #endregion       
    }
}
