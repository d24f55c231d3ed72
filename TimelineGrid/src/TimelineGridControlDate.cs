/*
 * Adds date labels to the grid: for each GridLinesIntervalForColumn-th column and
 * GridLinesIntervalForRow-th row it creates an element whose DataContext is the source's point
 * info, placing it in ContainerItemHost for GridDatesLayout.In, or for Out in the
 * ContainerHorizontalHost and ContainerVerticalHost panels supplied by the presenters. Its own
 * dictionaries track labels apart from the base's cells, and clearing must use the layout the
 * labels were added under. On scroll, In labels are pinned to a viewport edge, while for Out the
 * template's two ScrollViewers follow the content's offsets. Labels are built before the base adds
 * its cells.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Timeline;

namespace TimelineGrid
{
    /// <summary>
    /// Timelineコントロールの背景にグリッドの情報を追加表示するコントロール
    /// </summary>
    [TemplatePart( Name = TP_VERTICALSCROLL_PART, Type = typeof ( ScrollViewer ) )]
    [TemplatePart( Name = TP_HORIZONTALSCROLL_PART, Type = typeof ( ScrollViewer ) )]
    public class TimelineGridControlDate : TimelineGridControl
    {
        #region 定数

        /// <summary>
        /// 日付レイアウトパネル（垂直）スクロール部品名
        /// </summary>
        private const string TP_VERTICALSCROLL_PART = "VerticalScroll";
        /// <summary>
        /// 日付レイアウトパネル（水平）スクロール部品名
        /// </summary>
        private const string TP_HORIZONTALSCROLL_PART = "HorizontalScroll";
        #endregion

        #region プロパティ

        public static readonly DependencyProperty ContainerColumnItemDateStyleProperty;
        public static readonly DependencyProperty ContainerRowItemDateStyleProperty;

        public static readonly DependencyProperty ShowGridDatesProperty;
        public static readonly DependencyProperty GridDatesLayoutProperty;
        public static readonly DependencyProperty ContainerVerticalPanelProperty;
        public static readonly DependencyProperty ContainerHorizontalPanelProperty;

        public static readonly DependencyProperty ContainerHorizontalPanelAlignmentProperty;
        public static readonly DependencyProperty ContainerVerticalPanelAlignmentProperty;
        #endregion

        #region メンバー

        /// <summary>
        /// 縦軸のグリッドを管理するContainerColumnItem日付グリッドリスト
        /// </summary>
        private readonly Dictionary<FrameworkElement, double> _columnItems = new Dictionary<FrameworkElement, double>();

        /// <summary>
        /// 横軸のグリッドを管理するContainerRowItem日付グリッドリスト
        /// </summary>
        private readonly Dictionary<FrameworkElement, double> _rowItems = new Dictionary<FrameworkElement, double>();

        /// <summary>
        /// Columnの日付用Styleプロパティを取得、設定する
        /// </summary>
        public Style ContainerColumnItemDateStyle
        {
            get { return ( Style )GetValue( ContainerColumnItemDateStyleProperty ); }
            set { SetValue( ContainerColumnItemDateStyleProperty, value ); }
        }

        /// <summary>
        /// Rowの日付用Styleプロパティを取得、設定する
        /// </summary>
        public Style ContainerRowItemDateStyle
        {
            get { return ( Style )GetValue( ContainerRowItemDateStyleProperty ); }
            set { SetValue( ContainerRowItemDateStyleProperty, value ); }
        }

        private void OnShowGridDatesChanged( bool showGridDates )
        {
            if ( !showGridDates )
            {
                // Clearing uses the current layout, which is the one the existing labels were
                // added under.
                ClearColumnItem( GridDatesLayout );
                ClearRowItem( GridDatesLayout );
            }
            else
            {
                InvalidateContainer();
            }
        }

        private static void OnShowGridDatesChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( ( TimelineGridControlDate )d ).OnShowGridDatesChanged( ( bool )e.NewValue );
        }

        /// <summary>
        /// グリッドの日付表示を表示するかどうかを表す値を取得、設定する
        /// </summary>
        public bool ShowGridDates
        {
            get { return ( bool )GetValue( ShowGridDatesProperty ); }
            set { SetValue( ShowGridDatesProperty, value ); }
        }

        private void OnGridDatesLayoutChanged( object oldValue )
        {
            //カラム、行の表示方法を変更した場合は表示クリア
            if ( oldValue != null )
            {
                // The old layout is used because it tells which host holds the current labels;
                // clearing with the new value would search the wrong panel.
                var gridDatesLayout = ( GridDatesLayout )oldValue;
                ClearColumnItem( gridDatesLayout );
                ClearRowItem( gridDatesLayout );
            }

            // ApplyTemplate comes before InvalidateContainer; when it applies a template,
            // OnApplyTemplate locates the scroll parts before the rebuild.
            ApplyTemplate();
            InvalidateContainer();
        }

        private static void OnGridDatesLayoutChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( ( TimelineGridControlDate )d ).OnGridDatesLayoutChanged( e.OldValue );
        }

        /// <summary>
        /// 日付表示の表示形式を取得、設定する
        /// </summary>
        public GridDatesLayout GridDatesLayout
        {
            get { return ( GridDatesLayout )GetValue( GridDatesLayoutProperty ); }
            set { SetValue( GridDatesLayoutProperty, value ); }
        }

        /// <summary>
        /// 時間表示の配置方法を取得、設定する
        /// </summary>
        public DataTemplate ContainerVerticalPanel
        {
            get { return ( DataTemplate )GetValue( ContainerVerticalPanelProperty ); }
            set { SetValue( ContainerVerticalPanelProperty, value ); }
        }

        public DataTemplate ContainerHorizontalPanel
        {
            get { return ( DataTemplate )GetValue( ContainerHorizontalPanelProperty ); }
            set { SetValue( ContainerHorizontalPanelProperty, value ); }
        }

        public HorizontalPanelAlignment ContainerHorizontalPanelAlignment
        {
            get { return ( HorizontalPanelAlignment )GetValue( ContainerHorizontalPanelAlignmentProperty ); }
            set { SetValue( ContainerHorizontalPanelAlignmentProperty, value ); }
        }

        public VerticalPanelAlignment ContainerVerticalPanelAlignment
        {
            get { return ( VerticalPanelAlignment )GetValue( ContainerVerticalPanelAlignmentProperty ); }
            set { SetValue( ContainerVerticalPanelAlignmentProperty, value ); }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// TimelineGridControlDateクラスの静的メンバーを初期化する
        /// </summary>
        static TimelineGridControlDate()
        {
            ContainerColumnItemDateStyleProperty = DependencyProperty.Register( "ContainerColumnItemDateStyle", typeof(Style), typeof(TimelineGridControlDate) );
            ContainerRowItemDateStyleProperty = DependencyProperty.Register( "ContainerRowItemDateStyle", typeof(Style), typeof(TimelineGridControlDate) );
            
            // ShowGridDates defaults to true; like ShowGridLines, turning it off clears the labels
            // at once and turning it on invalidates the container.
            ShowGridDatesProperty = DependencyProperty.Register( "ShowGridDates", typeof(bool), typeof(TimelineGridControlDate), new PropertyMetadata( true, OnShowGridDatesChanged ) );
            // GridDatesLayout defaults to In, so labels go into ContainerItemHost until Out is
            // set.
            GridDatesLayoutProperty = DependencyProperty.Register( "GridDatesLayout", typeof(GridDatesLayout), typeof(TimelineGridControlDate), new PropertyMetadata( GridDatesLayout.In, OnGridDatesLayoutChanged ) );
            // The two DataTemplate properties have no callbacks; their names are what the
            // presenters return from ContentTemplatePropertyName.
            ContainerVerticalPanelProperty = DependencyProperty.Register( "ContainerVerticalPanel", typeof(DataTemplate), typeof(TimelineGridControlDate) );
            ContainerHorizontalPanelProperty = DependencyProperty.Register( "ContainerHorizontalPanel", typeof(DataTemplate), typeof(TimelineGridControlDate) );

            // The defaults put column labels at the bottom and row labels at the left; in this
            // code they are read only by FixColumnRowOffsetPositionForIn.
            ContainerHorizontalPanelAlignmentProperty = DependencyProperty.Register( "ContainerHorizontalPanelAlignment", typeof(HorizontalPanelAlignment), typeof(TimelineGridControlDate), new PropertyMetadata( HorizontalPanelAlignment.Bottom ) );
            ContainerVerticalPanelAlignmentProperty = DependencyProperty.Register( "ContainerVerticalPanelAlignment", typeof(VerticalPanelAlignment), typeof(TimelineGridControlDate), new PropertyMetadata( VerticalPanelAlignment.Left ) );

            // Makes WPF look up the default style keyed by TimelineGridControlDate rather than by
            // a base type, so the control template and its scroll parts come from that style.
            DefaultStyleKeyProperty.OverrideMetadata( typeof(TimelineGridControlDate), new FrameworkPropertyMetadata( typeof(TimelineGridControlDate) ) );
        }

        /// <summary>
        /// TimelineGridControlDateクラスのインスタンスを初期化する
        /// </summary>
        public TimelineGridControlDate()
        {
        }

        #endregion

        /// <summary>
        /// スクロールのコントロールを初期化する
        /// </summary>
        private void InitScrollControl()
        {
            // Each part is looked up only while its property is still null, so a later template
            // application keeps the ScrollViewers found first; a missing part leaves the property
            // null.
            if ( VerticalScrollControl == null )
            {
                VerticalScrollControl = ( ScrollViewer )Template.FindName( TP_VERTICALSCROLL_PART, this );
            }

            if ( HorizontalScrollControl == null )
            {
                HorizontalScrollControl = ( ScrollViewer )Template.FindName( TP_HORIZONTALSCROLL_PART, this );
            }
        }

        /// <summary>
        /// ContainerColumnItem日付部品リストを作成、配置
        /// </summary>
        /// <param name="e">配置パラメーター</param>
        private void BuildContainerColumnItem( BuildParam e )
        {
            //最初に配置した場所をクリア
            ClearColumnItem( GridDatesLayout );
            // Every column is visited and only multiples of the interval get a label: AllLength 10
            // with interval 3 gives labels at 0, 3, 6 and 9.
            for ( var i = 0 ; i < ColumnItemSource.AllLength ; i++ )
            {
                //表示間隔の整数倍？
                if ( i % GridLinesIntervalForColumn == 0 )
                {
                    // GetColumnPointInfo maps the index to the value passed to GetPointInfo, by
                    // default the index itself; the result becomes the label's DataContext.
                    var info = ColumnItemSource.GetPointInfo( GetColumnPointInfo( i ) );
                    // Size comes only from the averages and the intervals, so a label covers one
                    // interval of columns and one interval of rows.
                    var dateGrid = CreateTimelineColumnDateItem( e.AverageColumnWidth, e.AverageRowHeight, info );
                    //目盛線データ設定場所を作成
                    switch ( GridDatesLayout )
                    {
                        case GridDatesLayout.In:
                            AddTimelineColumnItemForIn( dateGrid, i, e );
                            break;
                        case GridDatesLayout.Out:
                            AddTimelineColumnItemForOut( dateGrid, i, e );
                            break;
                        default:
                            throw new ArgumentOutOfRangeException( "GridDatesLayout" );
                    }
                }
            }
        }

        /// <summary>
        /// ContainerRowItem日付用目盛線部品リストを作成、配置
        /// </summary>
        /// <param name="e">配置パラメーター</param>
        private void BuildContainerRowItem( BuildParam e )
        {
            // Row labels follow the same scheme; the switch sends them to ContainerItemHost for In
            // or to ContainerVerticalHost for Out.
            ClearRowItem( GridDatesLayout );
            for ( var i = 0 ; i < RowItemSource.AllLength ; i++ )
            {
                if ( i % GridLinesIntervalForRow == 0 )
                {
                    // By default the row index is the point looked up, as for columns.
                    var info = RowItemSource.GetPointInfo( GetRowPointInfo( i ) );
                    var dateGrid = CreateTimelineRowDateItem( e.AverageColumnWidth, e.AverageRowHeight, info );
                    switch ( GridDatesLayout )
                    {
                        case GridDatesLayout.In:
                            AddTimelineRowItemForIn( dateGrid, i, e );
                            break;
                        case GridDatesLayout.Out:
                            AddTimelineRowItemForOut( dateGrid, i, e );
                            break;
                        default:
                            throw new ArgumentOutOfRangeException( "gridDatesLayout" );
                    }
                }
            }
        }

        /// <summary>
        /// Columnの日付部品リストを消去
        /// </summary>
        /// <param name="gridDatesLayout">レイアウトが垂直か水平かの区分値</param>
        private void ClearColumnItem( GridDatesLayout gridDatesLayout )
        {
            // Both branches empty the same dictionary; only the panel the labels are removed from
            // differs, ContainerItemHost for In and ContainerHorizontalHost for Out.
            switch ( gridDatesLayout )
            {
                case GridDatesLayout.In:
                {
                    foreach ( var columnItem in _columnItems.Keys )
                    {
                        ContainerItemHost.Children.Remove( columnItem );
                    }
                    _columnItems.Clear();
                    break;
                }
                case GridDatesLayout.Out:
                {
                    foreach ( var columnItem in _columnItems.Keys )
                    {
                        ContainerHorizontalHost.Children.Remove( columnItem );
                    }
                    _columnItems.Clear();
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException( "gridDatesLayout" );
            }
        }

        /// <summary>
        /// Rowの日付部品リストを消去
        /// </summary>
        /// <param name="gridDatesLayout">レイアウトが垂直か水平かの区分値</param>
        private void ClearRowItem( GridDatesLayout gridDatesLayout )
        {
            // Row labels live in ContainerItemHost for In and in ContainerVerticalHost for Out.
            switch ( gridDatesLayout )
            {
                case GridDatesLayout.In:
                {
                    foreach ( var rowItem in _rowItems.Keys )
                    {
                        ContainerItemHost.Children.Remove( rowItem );
                    }
                    _rowItems.Clear();
                    break;
                }
                case GridDatesLayout.Out:
                {
                    foreach ( var rowItem in _rowItems.Keys )
                    {
                        ContainerVerticalHost.Children.Remove( rowItem );
                    }
                    _rowItems.Clear();
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException( "gridDatesLayout" );
            }
        }

        /// <summary>
        /// スクロールの修正をする
        /// </summary>
        /// <param name="e">スクロールイベント</param>
        private void FixColumnRowOffsetPositionForIn( ScrollChangedEventArgs e )
        {
            // In labels sit on the scrolled content, so adding the scroll offset keeps column
            // labels pinned to the visible top or bottom edge while their Left stays tied to their
            // column.
            switch ( ContainerHorizontalPanelAlignment )
            {
                case HorizontalPanelAlignment.Top:
                {
                    foreach ( var columnItem in _columnItems.Keys )
                    {
                        Canvas.SetTop( columnItem, e.VerticalOffset );
                    }
                    break;
                }
                case HorizontalPanelAlignment.Bottom:
                {
                    foreach ( var columnItem in _columnItems.Keys )
                    {
                        // Bottom pins the label's lower edge to the viewport's: ViewportHeight
                        // 400, ActualHeight 30 and VerticalOffset 120 give a top of 370 + 120 =
                        // 490.
                        Canvas.SetTop( columnItem, ( e.ViewportHeight - columnItem.ActualHeight ) + e.VerticalOffset );
                    }
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException( "ContainerHorizontalPanelAlignment" );
            }

            // Row labels get the same treatment horizontally, keeping their Top tied to their row.
            switch ( ContainerVerticalPanelAlignment )
            {
                case VerticalPanelAlignment.Left:
                {
                    foreach ( var rowItem in _rowItems.Keys )
                    {
                        Canvas.SetLeft( rowItem, e.HorizontalOffset );
                    }
                    break;
                }
                case VerticalPanelAlignment.Right:
                {
                    foreach ( var rowItem in _rowItems.Keys )
                    {
                        // ViewportWidth 600, ActualWidth 60 and HorizontalOffset 50 give a left of
                        // 590, so the label ends at the visible right edge.
                        Canvas.SetLeft( rowItem, ( e.ViewportWidth - rowItem.ActualWidth ) + e.HorizontalOffset );
                    }
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException( "ContainerVerticalPanelAlignment" );
            }
        }

        private void FixColumnRowOffsetPositionForOut( double scrollVerticalOffset, double scrollHorizontalOffset )
        {
            // For Out, the template's two viewers are moved to the content's offsets instead of
            // moving each label; each viewer follows only its own axis.
            VerticalScrollControl.ScrollToVerticalOffset( scrollVerticalOffset );
            HorizontalScrollControl.ScrollToHorizontalOffset( scrollHorizontalOffset );
        }

        private FrameworkElement CreateTimelineColumnDateItem( double controlWidth, double controlHeight, object dataContext )
        {
            var columnItem = GetContainerForContainerColumnItemDateOverride();

            if ( ContainerColumnItemDateStyle != null )
                columnItem.Style = ContainerColumnItemDateStyle;
            // Width spans GridLinesIntervalForColumn columns and height spans
            // GridLinesIntervalForRow rows: averages 20 × 15 with intervals 3 and 2 give 60 × 30.
            columnItem.Width = controlWidth * GridLinesIntervalForColumn;
            columnItem.Height = controlHeight * GridLinesIntervalForRow;
            columnItem.DataContext = dataContext;

            return columnItem;
        }

        private FrameworkElement CreateTimelineRowDateItem( double controlWidth, double controlHeight, object dataContext )
        {
            var rowItem = GetContainerForContainerRowItemDateOverride();

            if ( ContainerRowItemDateStyle != null )
                rowItem.Style = ContainerRowItemDateStyle;
            // Row labels use the same size formula as column labels; only the factory and the
            // Style differ.
            rowItem.Width = controlWidth * GridLinesIntervalForColumn;
            rowItem.Height = controlHeight * GridLinesIntervalForRow;
            rowItem.DataContext = dataContext;

            return rowItem;
        }

        private void AddTimelineColumnItemForIn( FrameworkElement columnItem, int columnIndex, BuildParam e )
        {
            // This dictionary entry is what ClearColumnItem later uses to remove the label from
            // ContainerItemHost.
            _columnItems.Add( columnItem, columnIndex );
            ContainerItemHost.Children.Add( columnItem );
            // Left uses the base class's cell formula, AverageColumnWidth × (index −
            // StartPointOffset), so each label lines up with the grid cell starting at the same
            // column; its Top is set on scroll.
            Canvas.SetLeft( columnItem, ( e.AverageColumnWidth * columnIndex ) - ( ColumnItemSource.StartPointOffset * e.AverageColumnWidth ) );
        }

        private void AddTimelineRowItemForIn( FrameworkElement rowItem, int rowIndex, BuildParam e )
        {
            _rowItems.Add( rowItem, rowIndex );
            ContainerItemHost.Children.Add( rowItem );
            // Top uses the row cell formula; Left is set later by FixColumnRowOffsetPositionForIn.
            Canvas.SetTop( rowItem, ( e.AverageRowHeight * rowIndex ) - ( RowItemSource.StartPointOffset * e.AverageRowHeight ) );
        }

        private void AddTimelineColumnItemForOut( FrameworkElement columnItem, int columnIndex, BuildParam e )
        {
            _columnItems.Add( columnItem, columnIndex );
            // Same Left as for In, but in ContainerHorizontalHost, which the horizontal presenter
            // must already have set.
            ContainerHorizontalHost.Children.Add( columnItem );
            Canvas.SetLeft( columnItem, ( e.AverageColumnWidth * columnIndex ) - ( ColumnItemSource.StartPointOffset * e.AverageColumnWidth ) );
        }

        private void AddTimelineRowItemForOut( FrameworkElement rowItem, int rowIndex, BuildParam e )
        {
            _rowItems.Add( rowItem, rowIndex );
            // Row labels for Out go to ContainerVerticalHost, which the vertical presenter sets.
            ContainerVerticalHost.Children.Add( rowItem );
            Canvas.SetTop( rowItem, ( e.AverageRowHeight * rowIndex ) - ( RowItemSource.StartPointOffset * e.AverageRowHeight ) );
        }

        /// <summary>
        /// Called from ContainerContentHorizontalPresenter.SetHost; because the property's setter
        /// is private, this method and its vertical counterpart are the only places the hosts get a
        /// value.
        /// </summary>
        internal void SetContainerHorizontalHost( Panel containerHorizontalBottomHost )
        {
            ContainerHorizontalHost = containerHorizontalBottomHost;
        }

        internal void SetContainerVerticalHost( Panel containerVerticalLeftHost )
        {
            ContainerVerticalHost = containerVerticalLeftHost;
        }

        protected Panel ContainerHorizontalHost
        {
            get;
            private set;
        }

        protected Panel ContainerVerticalHost
        {
            get;
            private set;
        }

        private ScrollViewer VerticalScrollControl
        {
            get;
            set;
        }

        private ScrollViewer HorizontalScrollControl
        {
            get;
            set;
        }

        /// <summary>
        /// Labels are repositioned before the base handles the scroll event.
        /// </summary>
        protected override void ScrollChanged( ScrollChangedEventArgs e )
        {
            //日付表示の配置方法
            switch ( GridDatesLayout )
            {
                case GridDatesLayout.In:
                {
                    FixColumnRowOffsetPositionForIn( e );
                    break;
                }
                case GridDatesLayout.Out:
                {
                    FixColumnRowOffsetPositionForOut( e.VerticalOffset, e.HorizontalOffset );
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException( "GridDatesLayout" );
            }

            base.ScrollChanged( e );
        }

        protected override void BuildContainerItem( BuildParam buildParam )
        {
            // Each source is null-checked separately; with ShowGridDates false no labels are
            // built, and existing ones are removed only by the property callback or a layout
            // change.
            if ( ShowGridDates )
            {
                if ( ColumnItemSource != null )
                {
                    BuildContainerColumnItem( buildParam );
                }

                if ( RowItemSource != null )
                {
                    BuildContainerRowItem( buildParam );
                }
            }

            base.BuildContainerItem( buildParam );
        }

        /// <summary>
        /// Factory hooks for label elements; each call must return a new element, since the
        /// dictionaries use Add and would throw on a repeated key.
        /// </summary>
        protected virtual FrameworkElement GetContainerForContainerColumnItemDateOverride()
        {
            return new ColumnContainerItemDate();
        }

        protected virtual FrameworkElement GetContainerForContainerRowItemDateOverride()
        {
            return new RowContainerItemDate();
        }

        /// <summary>
        /// Columnインデックスよりポイント情報を取得
        /// </summary>
        /// <param name="columnIndex">Columnインデックス</param>
        /// <returns>ポイント情報</returns>
        protected virtual double GetColumnPointInfo( double columnIndex )
        {
            // Identity by default; an override can translate a column index into the point value
            // ColumnItemSource.GetPointInfo expects.
            return columnIndex;
        }

        /// <summary>
        /// Rowインデックスよりポイント情報を取得
        /// </summary>
        /// <param name="rowIndex">Rowインデックス</param>
        /// <returns>ポイント情報</returns>
        protected virtual double GetRowPointInfo( double rowIndex )
        {
            return rowIndex;
        }

        public override void OnApplyTemplate()
        {
            // The scroll parts are located before base.OnApplyTemplate runs.
            InitScrollControl();
            base.OnApplyTemplate();
        }
    }
}
