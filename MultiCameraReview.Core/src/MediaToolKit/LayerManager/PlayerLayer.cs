using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager
{
    /// <summary>
    /// Grid of player cells (Rows x Columns) with grid lines; PlayerLayerManager lays the children
    /// out and zooms a cell over ZoomSpan neighbours.
    /// </summary>
    public class PlayerLayer : Grid
    {
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register(
            "Rows", typeof(int), typeof(PlayerLayer), new PropertyMetadata(1, OnGridSizeChanged));

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
            "Columns", typeof(int), typeof(PlayerLayer), new PropertyMetadata(1, OnGridSizeChanged));

        public PlayerLayer()
        {
            LayOutInfo = new LayoutSetting();
            ZoomSpan = 1;
            GridLineThickness = 1;
            GridLineBrush = Brushes.Black;
        }

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public double GridLineThickness { get; set; }

        public Brush GridLineBrush { get; set; }

        public int ZoomSpan { get; set; }

        public LayoutSetting LayOutInfo { get; private set; }

        public int ChildrenCount
        {
            get { return Children.Count; }
        }

        /// <summary>
        /// Records the state of the cell at (column, row).
        /// </summary>
        public void UpdateLayoutInfo(int column, int row, CellStatues cellStatues)
        {
            LayOutInfo[new CellInfo(column, row)] = cellStatues;
        }

        public void RefreshLayout()
        {
            PlayerLayerManager.ApplyLayoutInfo(this);
            PlayerLayerManager.ReSetChildThickness(this);
            PlayerLayerManager.RenderUI(this);
        }

        /// <summary>
        /// Zooms (isZoomed false) or restores (true) the element inside its PlayerLayer.
        /// </summary>
        public static void SetCustormSpan(FrameworkElement element, bool isZoomed)
        {
            var playerLayer = element == null ? null : VisualTreeHelper.GetParent(element) as PlayerLayer;
            if (playerLayer != null)
            {
                PlayerLayerManager.SetCustormSpan(playerLayer, element, isZoomed);
            }
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            PlayerLayerManager.UpdateLayout(this);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            PlayerLayerManager.DrawGrindLine(this, dc);
        }

        private static void OnGridSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var playerLayer = (PlayerLayer)d;
            playerLayer.LayOutInfo.Clear();
            PlayerLayerManager.GenerateDefinition(playerLayer, DefinitionTypes.Row);
            PlayerLayerManager.GenerateDefinition(playerLayer, DefinitionTypes.Column);
            PlayerLayerManager.UpdateLayout(playerLayer);
        }
    }
}
