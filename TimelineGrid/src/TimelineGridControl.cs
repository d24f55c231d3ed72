/*
 * Draws background grid cells over a timeline: when ShowGridLines is true, each axis build first
 * removes the cells it made last time, then adds one FrameworkElement per
 * GridLinesIntervalForColumn columns and per GridLinesIntervalForRow rows to ContainerItemHost,
 * placed with Canvas offsets. Two dictionaries keyed by element track the cells so that only they
 * are later removed from the shared host. Turning ShowGridLines off clears them at once; turning
 * it on or changing an interval calls InvalidateContainer instead of building. Subclasses can swap
 * the cell elements through the two factory overrides and restyle them through the two Style
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Timeline;

namespace TimelineGrid
{
    /// <summary>
    /// Timelineコントロールの背景にグリッドを追加表示するコントロール
    /// </summary>
    public class TimelineGridControl : TimelineControl
    {
        #region 依存関係プロパティ

        /// <summary>
        /// The Style properties have no change callback; a Style is read only when a cell is
        /// created, so a new one shows on cells made by the next build.
        /// </summary>
        public static readonly DependencyProperty ColumnTimelineGridStyleProperty = DependencyProperty.Register( "ColumnTimelineGridStyle", typeof ( Style ), typeof ( TimelineGridControl ) );
        public static readonly DependencyProperty RowTimelineGridStyleProperty = DependencyProperty.Register( "RowTimelineGridStyle", typeof ( Style ), typeof ( TimelineGridControl ) );
        public static readonly DependencyProperty ShowGridLinesProperty = DependencyProperty.Register( "ShowGridLines", typeof ( bool ), typeof ( TimelineGridControl ), new PropertyMetadata( true, OnShowGridLinesChanged ) );

        /// <summary>
        /// Both intervals default to 1, one cell per column or row; the validate callbacks reject
        /// values below 1 by throwing, and reject non-int values by returning false, which also
        /// makes SetValue throw.
        /// </summary>
        public static readonly DependencyProperty GridLinesIntervalForColumnProperty = DependencyProperty.Register( "GridLinesIntervalForColumn", typeof ( int ), typeof ( TimelineGridControl ), new PropertyMetadata( 1, OnGridLinesIntervalForColumnChanged ), OnGridLinesIntervalForColumnValidateCallback );
        public static readonly DependencyProperty GridLinesIntervalForRowProperty = DependencyProperty.Register( "GridLinesIntervalForRow", typeof ( int ), typeof ( TimelineGridControl ), new PropertyMetadata( 1, OnGridLinesIntervalForRowChanged ), OnGridLinesIntervalForRowValidateCallback );
        #endregion

        #region メンバー

        /// <summary>
        /// Columnのグリッドに対するstyleプロパティを取得、設定する。
        /// </summary>
        public Style ColumnTimelineGridStyle
        {
            get { return ( Style ) GetValue( ColumnTimelineGridStyleProperty ); }
            set { SetValue( ColumnTimelineGridStyleProperty, value ); }
        }

        /// <summary>
        /// Rowのグリッドに対するstyleプロパティを取得、設定する。
        /// </summary>
        public Style RowTimelineGridStyle
        {
            get { return ( Style ) GetValue( RowTimelineGridStyleProperty ); }
            set { SetValue( RowTimelineGridStyleProperty, value ); }
        }

        private void OnShowGridLinesChanged( bool showGridLines )
        {
            // BuildContainerItem does nothing with cells while ShowGridLines is false, so without
            // this clear the old cells would stay in the host; showing only calls
            // InvalidateContainer and leaves creation to the next build.
            if ( !showGridLines )
            {
                ClearColumnItems();
                ClearRowItems();
            }
            else
            {
                InvalidateContainer();
            }
        }

        /// <summary>
        /// Static callback required by the property metadata; it casts the owner and forwards the
        /// new bool.
        /// </summary>
        private static void OnShowGridLinesChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( ( TimelineGridControl )d ).OnShowGridLinesChanged( ( bool )e.NewValue );
        }

        /// <summary>
        /// グリッドを表示するかどうかを表す値を取得、設定する
        /// </summary>
        public bool ShowGridLines
        {
            get { return ( bool )GetValue( ShowGridLinesProperty ); }
            set { SetValue( ShowGridLinesProperty, value ); }
        }

        private static bool OnGridLinesIntervalForColumnValidateCallback( object value )
        {
            if ( value is int )
            {
                // Throwing gives a specific message; returning false would also reject the value,
                // but with WPF's generic ArgumentException.
                if ( ( int )value < 1 )
                    throw new ArgumentException( "GridLinesIntervalForColumn must be greater than or equal to 1." );
                return true;
            }

            return false;
        }

        private void OnGridLinesIntervalForColumnChanged()
        {
            // An interval change alters cell count, width and position, so the container is
            // invalidated instead of adjusting the existing cells.
            InvalidateContainer();
        }

        private static void OnGridLinesIntervalForColumnChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( ( TimelineGridControl )d ).OnGridLinesIntervalForColumnChanged();
        }

        /// <summary>
        /// 横軸のグリッド表示する間隔を取得、設定する
        /// </summary>
        public int GridLinesIntervalForColumn
        {
            get { return ( int )GetValue( GridLinesIntervalForColumnProperty ); }
            set { SetValue( GridLinesIntervalForColumnProperty, value ); }
        }

        private static bool OnGridLinesIntervalForRowValidateCallback( object value )
        {
            if ( value is int )
            {
                if ( ( int )value < 1 )
                    throw new ArgumentException( "GridLinesIntervalForRow must be greater than or equal to 1." );
                return true;
            }

            return false;
        }

        private void OnGridLinesIntervalForRowChanged()
        {
            InvalidateContainer();
        }

        private static void OnGridLinesIntervalForRowChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( ( TimelineGridControl )d ).OnGridLinesIntervalForRowChanged();
        }

        /// <summary>
        /// 縦軸のグリッドを表示する間隔を取得、設定する
        /// </summary>
        public int GridLinesIntervalForRow
        {
            get { return ( int )GetValue( GridLinesIntervalForRowProperty ); }
            set { SetValue( GridLinesIntervalForRowProperty, value ); }
        }

        /// <summary>
        /// 縦軸のグリッドを管理するContainerColumnItemグリッドリスト
        /// </summary>
        private readonly Dictionary<FrameworkElement, double> _columnItems = new Dictionary<FrameworkElement, double>();

        /// <summary>
        /// 横軸のグリッドを管理するContainerRowItemグリッドリスト
        /// </summary>
        private readonly Dictionary<FrameworkElement, double> _rowItems = new Dictionary<FrameworkElement, double>();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// TimelineGridControlクラスのインスタンスを初期化する
        /// </summary>
        public TimelineGridControl()
        {
        }

        #endregion

        /// <summary>
        /// Columnの目盛線を作成、配置
        /// </summary>
        /// <param name="e">配置パラメーター</param>
        private void BuildContainerColumnItem( BuildParam e )
        {
            ClearColumnItems();
            // Integer division drops a trailing partial group: AllLength 10 with interval 3 gives
            // 3 cells starting at columns 0, 3 and 6, each spanning 3 columns.
            var columnCount = ( ColumnItemSource.AllLength / GridLinesIntervalForColumn );
            for ( var i = 0 ; i < columnCount ; i++ )
            {
                var index = i * GridLinesIntervalForColumn;
                // Each column cell takes the host's ActualHeight at build time, so it spans the
                // whole host vertically.
                CreateTimelineColumnItem( e.AverageColumnWidth, ContainerItemHost.ActualHeight, index );
            }
        }

        /// <summary>
        /// Rowの目盛線を作成、配置
        /// </summary>
        /// <param name="e">配置パラメーター</param>
        private void BuildContainerRowItem( BuildParam e )
        {
            ClearRowItems();
            // Same scheme for rows: AllLength 7 with interval 2 gives 3 cells starting at rows 0,
            // 2 and 4, each as wide as the host's ActualWidth.
            var rowCount = ( RowItemSource.AllLength / GridLinesIntervalForRow );
            for ( var i = 0 ; i < rowCount ; i++ )
            {
                var index = i * GridLinesIntervalForRow;
                CreateTimelineRowItem( ContainerItemHost.ActualWidth, e.AverageRowHeight, index );
            }
        }

        /// <summary>
        /// Columnの目盛線を消去
        /// </summary>
        private void ClearColumnItems()
        {
            // Removal must come before Clear, because the dictionary is the only record of which
            // host children are grid cells; other children of ContainerItemHost are left in place.
            foreach ( var columnItem in _columnItems.Keys )
            {
                ContainerItemHost.Children.Remove( columnItem );
            }
            _columnItems.Clear();
        }

        /// <summary>
        /// Rowの目盛線を消去
        /// </summary>
        private void ClearRowItems()
        {
            foreach ( var rowItem in _rowItems.Keys )
            {
                ContainerItemHost.Children.Remove( rowItem );
            }
            _rowItems.Clear();
        }

        /// <summary>
        /// ColumnItemを作成する
        /// </summary>
        /// <param name="averageColumnWidth">平均横幅</param>
        /// <param name="actualHeight">高さ</param>
        /// <param name="columnIndex">インデックス</param>
        private void CreateTimelineColumnItem( double averageColumnWidth, double actualHeight, int columnIndex )
        {
            var columnItem = GetContainerForTimelineColumnItemOverride();
            if ( ColumnTimelineGridStyle != null )
                columnItem.Style = ColumnTimelineGridStyle;
            // A cell covers a whole interval: AverageColumnWidth 20 and interval 3 give a width of
            // 60.
            columnItem.Width = averageColumnWidth * GridLinesIntervalForColumn;
            columnItem.Height = actualHeight;

            // The stored value is the cell's starting column index.
            _columnItems.Add( columnItem, columnIndex );
            ContainerItemHost.Children.Add( columnItem );
            // Left is AverageColumnWidth × (columnIndex − StartPointOffset), shifting every cell
            // by the source's start offset: width 20, index 6, offset 1.5 gives 120 − 30 = 90.
            Canvas.SetLeft( columnItem, ( averageColumnWidth * columnIndex ) - ( ColumnItemSource.StartPointOffset * averageColumnWidth ) );
        }

        /// <summary>
        /// RowItemを作成する
        /// </summary>
        /// <param name="actualWidth">横幅</param>
        /// <param name="averageRowHeight">平均高さ</param>
        /// <param name="rowIndex">インデックス</param>
        private void CreateTimelineRowItem( double actualWidth, double averageRowHeight, int rowIndex )
        {
            var rowItem = GetContainerForTimelineRowItemOverride();
            if ( RowTimelineGridStyle != null )
                rowItem.Style = RowTimelineGridStyle;
            rowItem.Width = actualWidth;
            rowItem.Height = averageRowHeight * GridLinesIntervalForRow;

            _rowItems.Add( rowItem, rowIndex );
            ContainerItemHost.Children.Add( rowItem );
            // Same formula vertically: AverageRowHeight 15, index 4 and StartPointOffset 0 give a
            // top of 60.
            Canvas.SetTop( rowItem, ( averageRowHeight * rowIndex ) - ( RowItemSource.StartPointOffset * averageRowHeight ) );
        }

        /// <summary>
        /// Each source is null-checked separately, so a timeline with only columns or only rows
        /// still gets cells on that axis.
        /// </summary>
        protected override void BuildContainerItem( BuildParam buildParam )
        {
            if ( ShowGridLines )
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

            // Cells are added before the base method runs, so they precede anything it adds
            // afterward to ContainerItemHost.Children; at equal ZIndex a Canvas draws earlier
            // children under later ones.
            base.BuildContainerItem( buildParam );
        }

        /// <summary>
        /// Factory hooks for cell elements; each call must return a new element, since the
        /// dictionaries use Add and throw on a key they already hold.
        /// </summary>
        protected virtual FrameworkElement GetContainerForTimelineColumnItemOverride()
        {
            return new TimelineColumnItemGrid();
        }

        protected virtual FrameworkElement GetContainerForTimelineRowItemOverride()
        {
            return new TimelineRowItemGrid();
        }
    }
}
