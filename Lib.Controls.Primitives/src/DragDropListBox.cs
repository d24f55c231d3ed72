/*
 * A ListBox that keeps a two-way IsSelectAll flag in step with its real selection, exposes
 * bindable scroll offsets that drive its inner ScrollViewer, and can pad the scrollable area with
 * an extra grid row sized from item height. Its containers are DragDropListBoxItem, built with a
 * reference back to the owning list; they swallow mouse input while disabled, report selection
 * changes so the list can recompute IsSelectAll, and move click selection on an already selected
 * item from button-down to button-up. The ScrollViewer property finds the inner viewer lazily and
 * runs one-time setup on the first read that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Lib.Base;
using Lib.Common;
using Lib.Dictionary;

namespace Lib.Controls.Primitives
{
	public class DragDropListBox : ListBox
	{
		#region Properties

		#region IsSelectAll

		/// <summary>
		/// Two-way: setting it from outside selects or clears every item, while the list also
		/// writes it back to mirror the selection.
		/// </summary>
		public static readonly DependencyProperty IsSelectAllProperty =
			DependencyProperty.Register("IsSelectAll", typeof (bool), typeof (DragDropListBox),
				new PropertyMetadata(false, OnIsSelectAllCallback));

		/// <summary>
		/// While false, OnIsSelectAllCallback ignores changes, so the list can update IsSelectAll
		/// from its own selection without calling SelectAll or UnselectAll again and looping.
		/// </summary>
		private bool _raiseIsSelectAllCallback = true;

		private bool RaiseIsSelectAllCallback
		{
			get { return _raiseIsSelectAllCallback; }
			set { _raiseIsSelectAllCallback = value; }
		}

		public bool IsSelectAll
		{
			get { return (bool)GetValue(IsSelectAllProperty); }
			set { SetValue(IsSelectAllProperty, value); }
		}

		/// <summary>
		/// Fires on every change in either direction; Single mode is skipped because ListBox does
		/// not support SelectAll there.
		/// </summary>
		private static void OnIsSelectAllCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var listBox = (DragDropListBox)d;
			if (listBox.RaiseIsSelectAllCallback == false)
			{
				return;
			}

			if (listBox.SelectionMode != SelectionMode.Single)
			{
				listBox.SelectAllItems();
			}
		}

		#endregion
		
		#region IsSelectedItems

		/// <summary>
		/// Output flag, rewritten on each selection change: true when at least one item is
		/// selected.
		/// </summary>
		public static readonly DependencyProperty IsSelectedItemsProperty =
			DependencyProperty.Register("IsSelectedItems", typeof (bool), typeof (DragDropListBox),
				new PropertyMetadata(false));

		public bool IsSelectedItems
		{
			get { return (bool)GetValue(IsSelectedItemsProperty); }
			set { SetValue(IsSelectedItemsProperty, value); }
		}
		#endregion
		#region IsOneOrMoreItems

		/// <summary>
		/// Output flag, recalculated on every change to the item collection: true when Items is
		/// non-empty.
		/// </summary>
		public static readonly DependencyProperty IsOneOrMoreItemsProperty =
			DependencyProperty.Register("IsOneOrMoreItems", typeof (bool), typeof (DragDropListBox),
				new PropertyMetadata(false));

		public bool IsOneOrMoreItems
		{
			get { return (bool)GetValue(IsOneOrMoreItemsProperty); }
			set { SetValue(IsOneOrMoreItemsProperty, value); }
		}
		#endregion

		#region CurrentVerticalOffset

		/// <summary>
		/// ScrollViewer offsets cannot be set as properties, so this property is the animatable
		/// target; each new value is pushed into ScrollViewer. It has no explicit default, so it
		/// starts at 0.0, and setting the value it already holds does not scroll.
		/// </summary>
		public static readonly DependencyProperty CurrentVerticalOffsetProperty =
			DependencyProperty.Register("CurrentVerticalOffset", typeof (double), typeof (DragDropListBox),
				new PropertyMetadata(OnCurrentVerticalOffsetCallback));

		private static void OnCurrentVerticalOffsetCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var listBox = (DragDropListBox)d;
			if (listBox.ScrollViewer != null)
			{
				listBox.ScrollViewer.ScrollToVerticalOffset((double)e.NewValue);
			}
		}

		public double CurrentVerticalOffset
		{
			get { return (double)GetValue(CurrentVerticalOffsetProperty); }
			set { SetValue(CurrentVerticalOffsetProperty, value); }
		}

		#endregion

		#region CurrentHorizontalOffset

		public static readonly DependencyProperty CurrentHorizontalOffsetProperty =
			DependencyProperty.Register("CurrentHorizontalOffset", typeof (double), typeof (DragDropListBox),
				new PropertyMetadata(OnCurrentHorizontalOffsetCallback));

		private static void OnCurrentHorizontalOffsetCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var listBox = (DragDropListBox)d;
			if (listBox.ScrollViewer != null)
			{
				listBox.ScrollViewer.ScrollToHorizontalOffset((double)e.NewValue);
			}
		}

		public double CurrentHorizontalOffset
		{
			get { return (double)GetValue(CurrentHorizontalOffsetProperty); }
			set { SetValue(CurrentHorizontalOffsetProperty, value); }
		}

		#endregion
		#region IsSupportMouseInverse
		/// <summary>
		/// 支援滑鼠反向選取
		/// </summary>
		public static readonly DependencyProperty IsSupportMouseInverseProperty =
			DependencyProperty.Register("IsSupportMouseInverse", typeof(bool), typeof(DragDropListBox),
				new PropertyMetadata(false));


		public bool IsSupportMouseInverse
		{
			get { return (bool)GetValue(IsSupportMouseInverseProperty); }
			set { SetValue(IsSupportMouseInverseProperty, value); }
		}
		#endregion
		#region IsSupportEnlargeScrollViewerForHeight
		
		/// <summary>
		/// 支援高度ScrollViewer擴大
		/// </summary>
		public static readonly DependencyProperty IsSupportEnlargeScrollViewerForHeightProperty =
			DependencyProperty.Register("IsSupportEnlargeScrollViewerForHeight", typeof (bool), typeof (DragDropListBox));
		
		/// <summary>
		/// Read only when ScrollViewer is first resolved and in each item's Loaded handler; turning
		/// it on after the first resolve does not insert the padding grid.
		/// </summary>
		public bool IsSupportEnlargeScrollViewerForHeight
		{
			get { return (bool)GetValue(IsSupportEnlargeScrollViewerForHeightProperty); }
			set { SetValue(IsSupportEnlargeScrollViewerForHeightProperty, value); }
		}
		

		#endregion

		#region EnlargeItemCountForHeight

		/// <summary>
		/// Multiplier for the padding row, default 1; an item with ActualHeight 24 and a count of 3
		/// gives a 72-high row.
		/// </summary>
		public static readonly DependencyProperty EnlargeItemCountForHeightProperty =
			DependencyProperty.Register("EnlargeItemCountForHeight", typeof (int), typeof (DragDropListBox),
				new PropertyMetadata(1));

		public int EnlargeItemCountForHeight
		{
			get { return (int)GetValue(EnlargeItemCountForHeightProperty); }
			set { SetValue(EnlargeItemCountForHeightProperty, value); }
		}


		#endregion

		#endregion
		private void SelectAllItems()
		{
			if (IsSelectAll)
			{
				SelectAll();
			}
			else
			{
				UnselectAll();
			}
		}

		/// <summary>
		/// Writes IsSelectAll only when it disagrees with the counts, with the callback muted: 5 of
		/// 5 selected with the flag false sets it true, and 4 of 5 with the flag true sets it
		/// false.
		/// </summary>
		private void IsSelectAllItems()
		{
			if (SelectedItems.Count == Items.Count && IsSelectAll == false)
			{
				RaiseIsSelectAllCallback = false;
				IsSelectAll = true;
				RaiseIsSelectAllCallback = true;
			}
			else if (SelectedItems.Count != Items.Count && IsSelectAll)
			{
				RaiseIsSelectAllCallback = false;
				IsSelectAll = false;
				RaiseIsSelectAllCallback = true;
			}
		}

		/// <summary>
		/// Considers only items whose containers exist, because ContainerFromIndex returns null for
		/// unrealized ones; with 3 realized containers all selected out of 100 items the flag
		/// becomes true. With no containers it leaves the flag alone.
		/// </summary>
		private void IsSelectCurrentPageItems()
		{
			var currentItems = new List<ListBoxItem>();
			for (var i = 0; i < Items.Count; i++)
			{
				var item = ItemContainerGenerator.ContainerFromIndex(i) as DragDropListBoxItem;
				if (item != null)
				{
					currentItems.Add(item);
				}
			}

			if (currentItems.Count > 0)
			{
				RaiseIsSelectAllCallback = false;
				IsSelectAll = currentItems.Count(s => s.IsSelected) == currentItems.Count;
				RaiseIsSelectAllCallback = true;
			}
		}

		/// <summary>
		/// Row 0 is auto-sized for the original content; row 1 adds blank scrollable space below
		/// it, 400 high at first, which EnlargeScrollViewerForHeight later resizes.
		/// </summary>
		private void AddScrollViewerHeight()
		{
			var frameworkElement = ScrollViewer.Content as FrameworkElement;
			if (frameworkElement != null)
			{
				var originalFrameworkElement = frameworkElement;
				Grid.SetRow(originalFrameworkElement, 0);

				var grid = new Grid();
				grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(400) });
				// The content must be detached from ScrollViewer first, because an element can
				// have only one logical parent and adding it to the grid while it is still the
				// content would fail.
				ScrollViewer.Content = grid;
				grid.Children.Add(originalFrameworkElement);
			}
		}

		/// <summary>
		/// Called by each item container after its selection changes.
		/// </summary>
		internal void CheckSelectCurrentAll()
		{
			IsSelectCurrentPageItems();
		}

		

		/// <summary>
		/// Runs on every item's Loaded, so the padding row follows the height of the most recently
		/// loaded item times EnlargeItemCountForHeight. It relies on the two-row grid from
		/// AddScrollViewerHeight, since it indexes RowDefinitions[1].
		/// </summary>
		internal void EnlargeScrollViewerForHeight(double actualHeight)
		{
			if (ScrollViewer != null)
			{
				if (ScrollViewer.Content is System.Windows.Controls.Grid)
				{
					((System.Windows.Controls.Grid)ScrollViewer.Content).RowDefinitions[1].Height = new GridLength(actualHeight* EnlargeItemCountForHeight);
				}
			}
		}

		/// <summary>
		/// Animates CurrentVerticalOffset from the current position to endY over 500 ms, slowing
		/// down during the last 20%; each animated value scrolls through the offset callback.
		/// Nothing happens until ScrollViewer resolves.
		/// </summary>
		public void ScrollToVerticalOffset(double endY)
		{
			if (ScrollViewer!=null)
			{
				var da = new System.Windows.Media.Animation.DoubleAnimation
				{
					From = ScrollViewer.VerticalOffset,
					To = endY,
					DecelerationRatio = 0.2,
					Duration = new Duration(TimeSpan.FromMilliseconds(500))
				};

				var sb = new System.Windows.Media.Animation.Storyboard();
				sb.Children.Add(da);
				System.Windows.Media.Animation.Storyboard.SetTarget(da, this);
				System.Windows.Media.Animation.Storyboard.SetTargetProperty(da,
					new PropertyPath(CurrentVerticalOffsetProperty));
				// The base value is set to endY before the animation is removed; otherwise
				// clearing the animation would drop back to the old base value and the callback
				// would scroll back.
				sb.Completed += (s, args) =>
				{
					CurrentVerticalOffset = endY;
					BeginAnimation(CurrentVerticalOffsetProperty, null);
				};
				sb.Begin();
			}
		}

		#region Events and Methods

		/// <summary>
		/// Any add, remove or reset clears IsSelectAll with the callback active, so in multi-select
		/// modes a true flag also triggers UnselectAll.
		/// </summary>
		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			IsOneOrMoreItems = Items.Count > 0;
			IsSelectAll = false;
		}

		/// <summary>
		/// Base runs first so SelectedItems already reflects the change when the flags are
		/// recomputed.
		/// </summary>
		protected override void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(e);
			IsSelectAllItems();
			IsSelectedItems = SelectedItems.Count > 0;
		}

		/// <summary>
		/// Each container gets this list so it can report selection and loading back to it.
		/// </summary>
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new DragDropListBoxItem(this);
		}

		/// <summary>
		/// Preview events reach the list before the item, so moves over a disabled item's subtree
		/// are stopped before ListBox's own mouse-move handling sees them.
		/// </summary>
		protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			var depObj = e.OriginalSource as DependencyObject;

			if (depObj != null)
			{
				var item = depObj.FindVisualParent<DragDropListBoxItem>();
				if (item != null && item.DisableSelectedItem)
				{
					e.Handled = true;
					return;
				}
			}
			base.OnPreviewMouseMove(e);
		}


		private ScrollViewer _scrollViewer;

		/// <summary>
		/// Raised once, the first time ScrollViewer resolves, after any padding grid has been
		/// inserted.
		/// </summary>
		public event EventHandler ScrollViewerLoaded;

		private void OnScrollViewerLoaded(EventArgs e)
		{
			var handler = ScrollViewerLoaded;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Searches the visual tree on every read until it finds a viewer; before the template is
		/// applied it returns null and callers skip their work. Setup runs only when
		/// IsScrollViewerLoaded is still false, so setting that flag to true beforehand suppresses
		/// it.
		/// </summary>
		public ScrollViewer ScrollViewer
		{
			get
			{
				if (_scrollViewer == null)
				{
					_scrollViewer = this.FindVisualChild<ScrollViewer>();
					if (_scrollViewer != null)
					{
						if (IsScrollViewerLoaded == false)
						{
							if (IsSupportEnlargeScrollViewerForHeight)
							{
								AddScrollViewerHeight();
							}
							OnScrollViewerLoaded(EventArgs.Empty);
							IsScrollViewerLoaded = true;
						}
					}
				}

				return _scrollViewer;
			}
		}

		public bool IsScrollViewerLoaded { get; set; }

		#endregion
	}


	/// <summary>
	/// Container that swallows mouse input while disabled and reports selection changes to its
	/// owning DragDropListBox.
	/// </summary>
	public class DragDropListBoxItem : ListBoxItem
	{
		#region DisableSelectedItem

		/// <summary>
		/// Turning it on deselects the item at once, and the preview mouse handlers then swallow
		/// press, release and move so clicks cannot select it again.
		/// </summary>
		public static readonly DependencyProperty DisableSelectedItemProperty =
			DependencyProperty.Register("DisableSelectedItem", typeof(bool), typeof(DragDropListBoxItem),
				new PropertyMetadata(false, OnDisableSelectedItemCallback));

		private void OnDisableSelectedItemCallback(object newValue)
		{
			if (newValue.ToBoolean())
			{
				IsSelected = false;
			}
		}

		private static void OnDisableSelectedItemCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var item = (DragDropListBoxItem)d;
			item.OnDisableSelectedItemCallback(e.NewValue);
		}

		public bool DisableSelectedItem
		{
			get { return (bool)GetValue(DisableSelectedItemProperty); }
			set { SetValue(DisableSelectedItemProperty, value); }
		}

		#endregion

		/// <summary>
		/// Leaves ListBox null, so the Loaded hookup, enlargement and select-all reporting do
		/// nothing.
		/// </summary>
		public DragDropListBoxItem()
		{

		}

		public DragDropListBoxItem(DragDropListBox listBox)
		{
			ListBox = listBox;
			Loaded += DragDropListBoxItem_Loaded;
		}

		private void DragDropListBoxItem_Loaded(object sender, RoutedEventArgs e)
		{
			if (ListBox != null && ListBox.IsSupportEnlargeScrollViewerForHeight)
			{
				ListBox.EnlargeScrollViewerForHeight(ActualHeight);
			}
		}

		private bool _isCheckSelectAll = true;

		private void CheckSelectAll()
		{
			if (ListBox != null && _isCheckSelectAll)
			{
				ListBox.CheckSelectCurrentAll();
			}
		}

		public DragDropListBox ListBox { get; private set; }

		/// <summary>
		/// Reports to the owning list before base raises Selected, and resets _isMouseClick so the
		/// next click starts fresh.
		/// </summary>
		protected override void OnSelected(RoutedEventArgs e)
		{
			CheckSelectAll();

			_isMouseClick = false;
			base.OnSelected(e);
		}

		protected override void OnUnselected(RoutedEventArgs e)
		{
			CheckSelectAll();
			_isMouseClick = false;
			base.OnUnselected(e);
		}

		/// <summary>
		/// Double-clicks inside a TextBox in the item return without calling base, so the item's
		/// MouseDoubleClick event is not raised for them.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
		{
			if ((e.OriginalSource as DependencyObject).FindVisualParent<TextBox>() != null)
			{
				return;
			}
			base.OnMouseDoubleClick(e);
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (DisableSelectedItem)
			{
				e.Handled = true;
				return;
			}

			base.OnPreviewMouseLeftButtonDown(e);
		}

		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (DisableSelectedItem)
			{
				e.Handled = true;
				return;
			}

			base.OnPreviewMouseLeftButtonUp(e);
		}

		protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			if (DisableSelectedItem)
			{
				e.Handled = true;
				return;
			}

			base.OnPreviewMouseMove(e);
		}

		public bool _isMouseClick;

		public bool _isMouseLeftClick;


		/// <summary>
		/// On an unselected item the press selects normally and _isMouseLeftClick tells button-up
		/// that selection already happened. On a selected item base is skipped, so pressing one of
		/// several selected items does not collapse the selection, unless it is the only selection
		/// and IsSupportMouseInverse is on.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (IsSelected == false)
			{
				_isMouseLeftClick = true;
				base.OnMouseLeftButtonDown(e);
				return;
			}

			if (IsSelected)
			{
				_isMouseClick = false;
				if (ListBox != null && ListBox.SelectedItems.Count == 1 && ListBox.IsSupportMouseInverse)
				{
					base.OnMouseLeftButtonDown(e);

				}
			}

			if (_isMouseClick)
			{
				base.OnMouseLeftButtonDown(e);
			}
		}

		/// <summary>
		/// A selected sole item with IsSupportMouseInverse on is deselected, so the click toggles
		/// it off. A press that already selected on button-down just completes normally. Otherwise
		/// ListBox's press and release handling is replayed now, so clicking one of several
		/// selected items without dragging applies the normal click selection on release.
		/// </summary>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (_isMouseLeftClick == false && ListBox != null && ListBox.SelectedItems.Count == 1 && ListBox.IsSupportMouseInverse)
			{
				IsSelected = false;
				return;
			}

			if (_isMouseLeftClick)
			{
				_isMouseLeftClick = false;
				base.OnMouseLeftButtonUp(e);
				return;
			}
			_isMouseClick = true;
			base.OnMouseLeftButtonDown(e);
			base.OnMouseLeftButtonUp(e);
		}
	}
}
