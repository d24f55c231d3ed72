using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Timeline.Props;

namespace Timeline
{
    /// <summary>
    /// A list whose items (IItemPoint) stand on a canvas at the column of their HorizontalStartItem.
    /// ColumnItemSource and RowItemSource give the axes; each rebuild (InvalidateContainer) hands the
    /// size of one point to BuildContainerItem, which derived controls extend with grid lines and labels.
    /// </summary>
    [TemplatePart(Name = TP_CONTAINERITEMHOST_PART, Type = typeof(Canvas))]
    [TemplatePart(Name = TP_SCROLL_PART, Type = typeof(ScrollViewer))]
    public class TimelineControl : ListBox
    {
        private const string TP_CONTAINERITEMHOST_PART = "PART_ContainerItemHost";
        private const string TP_SCROLL_PART = "PART_ScrollViewer";

        public static readonly DependencyProperty ColumnItemSourceProperty = DependencyProperty.Register(
            "ColumnItemSource", typeof(TimelinePointSource), typeof(TimelineControl), new PropertyMetadata(null, OnItemSourceChanged));

        public static readonly DependencyProperty RowItemSourceProperty = DependencyProperty.Register(
            "RowItemSource", typeof(TimelinePointSource), typeof(TimelineControl), new PropertyMetadata(null, OnItemSourceChanged));

        static TimelineControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelineControl), new FrameworkPropertyMetadata(typeof(TimelineControl)));
        }

        public TimelineControl()
        {
            SizeChanged += (sender, e) => InvalidateContainer();
        }

        public TimelinePointSource ColumnItemSource
        {
            get { return (TimelinePointSource)GetValue(ColumnItemSourceProperty); }
            set { SetValue(ColumnItemSourceProperty, value); }
        }

        public TimelinePointSource RowItemSource
        {
            get { return (TimelinePointSource)GetValue(RowItemSourceProperty); }
            set { SetValue(RowItemSourceProperty, value); }
        }

        /// <summary>
        /// The canvas of the template that holds the grid lines, labels and the items' positions.
        /// </summary>
        protected Panel ContainerItemHost { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ContainerItemHost = GetTemplateChild(TP_CONTAINERITEMHOST_PART) as Panel;
            var scrollViewer = GetTemplateChild(TP_SCROLL_PART) as ScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.ScrollChanged += (sender, e) => ScrollChanged(e);
            }
            InvalidateContainer();
        }

        /// <summary>
        /// Rebuilds the content for the current size and axes.
        /// </summary>
        public void InvalidateContainer()
        {
            if (ContainerItemHost == null || ActualWidth <= 0 || ActualHeight <= 0)
            {
                return;
            }
            var columnWidth = ColumnItemSource != null && ColumnItemSource.AllLength > 0 ? ActualWidth / ColumnItemSource.AllLength : ActualWidth;
            var rowHeight = RowItemSource != null && RowItemSource.AllLength > 0 ? ActualHeight / RowItemSource.AllLength : ActualHeight;
            BuildContainerItem(new BuildParam(columnWidth, rowHeight));
        }

        /// <summary>
        /// Places every item container at the column of its item.
        /// </summary>
        protected virtual void BuildContainerItem(BuildParam buildParam)
        {
            foreach (var item in Items)
            {
                var container = ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                if (container != null)
                {
                    PlaceContainer(container, item, buildParam.AverageColumnWidth);
                }
            }
        }

        protected virtual void ScrollChanged(ScrollChangedEventArgs e)
        {
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TimelineControlItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TimelineControlItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var notify = item as INotifyPropertyChanged;
            if (notify != null)
            {
                notify.PropertyChanged += (sender, e) => InvalidateContainer();
            }
            InvalidateContainer();
        }

        private void PlaceContainer(UIElement container, object item, double columnWidth)
        {
            var itemPoint = item as IItemPoint;
            if (ColumnItemSource == null || itemPoint == null || itemPoint.HorizontalStartItem == null)
            {
                return;
            }
            var point = ColumnItemSource.ConvertPointFromItem(itemPoint.HorizontalStartItem);
            if (ColumnItemSource.IsReverse)
            {
                point = ColumnItemSource.AllLength - point;
            }
            Canvas.SetLeft(container, (point - ColumnItemSource.StartPointOffset) * columnWidth);
        }

        private static void OnItemSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimelineControl)d).InvalidateContainer();
        }
    }
}
