/*
 * Acts as the view model for one node of a checkable tree: each node holds its Parent, an
 * observable Items list of children and a nullable check state in which null marks a partly
 * checked node. Setting IsChecked dispatches on TreeViewCheckType to a SetIsCheckedFor routine
 * that writes the field directly, pushes the value down and, for most types, walks up through
 * Parent to recompute ancestors. Recursive calls pass isCheckParentState false, so ancestors are
 * recomputed once per change rather than once per child. The commands built in the constructor
 * mostly turn UI actions into events for owners.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Lib.Base;

namespace Lib.Controls.Primitives
{
	public abstract class CheckTreeViewItem : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Method

        /// <summary>
        /// Adds at most one placeholder child, matched by exact type, and records that one is
        /// present.
        /// </summary>
        public void AddAsyncItem()
		{
            var loadItem = Items.FirstOrDefault(s => s.GetType() == typeof(AsyncLoadCheckTreeViewItem));

            if (loadItem == null)
            {
                Items.Add(new AsyncLoadCheckTreeViewItem(this));
                IsHasAsyncItem = true;
            }
        }

        /// <summary>
        /// Removes the first placeholder if there is one; with none, Remove gets null and returns
        /// false, and the flag is still cleared.
        /// </summary>
        public void RemoveAsyncItem()
		{
            var loadItem = Items.FirstOrDefault(s => s.GetType() == typeof(AsyncLoadCheckTreeViewItem));
            Items.Remove(loadItem);
            IsHasAsyncItem = false;
        }

        #endregion Method

        #region Properties

        public bool IsHasAsyncItem { get; private set; }

        private bool? _isChecked = false;

        /// <summary>
        /// The handler is attached before any child exists, so every added child is seen. The node
        /// does not add itself to parent.Items; the caller adds it there, and parent recomputation
        /// counts only what is in parent.Items.
        /// </summary>
        protected CheckTreeViewItem(CheckTreeViewItem parent, TreeViewCheckType checkType = TreeViewCheckType.Default)
		{
            Items = new ObservableCollection<CheckTreeViewItem>();
            Items.CollectionChanged += Items_CollectionChanged;
            Parent = parent;
            TreeViewCheckType = checkType;

            InitSubmenuOpenedCommand();
            InitMenuItemRefreshCommand();
            InitMenuItemNewFolderCommand();
            InitCheckedCommand();
            InitUncheckedCommand();
            InitNewFolderClick();
            InitNewFolderTextLoadedCommand();
            InitMouseLeftButtonDownCommand();
        }

        /// <summary>
        /// Writes the state and notifies without any propagation, so the typed routines can change
        /// other nodes without re-entering the IsChecked setter.
        /// </summary>
        internal void SetIsChecked(bool? isChecked)
		{
			if (_isChecked == isChecked) return;

			_isChecked = isChecked;
			RaisePropertyChanged(() => IsChecked);
		}

        /// <summary>
        /// Sets this node, copies a true or false value to each Default-type child recursively,
        /// then recomputes ancestors once. A null value stops after this node, leaving children and
        /// ancestors untouched. Children of other types are skipped along with their whole subtree.
        /// </summary>
        internal void SetIsCheckedForDefault(bool? isChecked, bool isCheckParentState)
		{
			SetIsChecked(isChecked);

			if (isChecked.HasValue == false) 
				return;

			foreach (var item in Items)
			{
				if (item.TreeViewCheckType == TreeViewCheckType.Default)
				{
					item.SetIsCheckedForDefault(isChecked.Value, false);
				}
			}

			if (isCheckParentState)
				CheckParentState(Parent);
		}

		/// <summary>
		/// Like the Default routine but never updates ancestors, so unchecking a child leaves a
		/// checked parent checked; the value is copied down only through children of the same type.
		/// </summary>
		internal void SetIsCheckedForDefaultWithOutParentUnchecked(bool? isChecked)
		{
			SetIsChecked(isChecked);

			if (isChecked.HasValue == false) 
				return;

			foreach (var item in Items)
			{
				if (item.TreeViewCheckType == TreeViewCheckType.DefaultWithOutParentUnchecked)
				{
					item.SetIsCheckedForDefaultWithOutParentUnchecked(isChecked);
				}
			}
		}

        /// <summary>
        /// Gives radio-style behaviour over the whole tree: checking this node unchecks every other
        /// checked node found from the root and recomputes each one's ancestors. Unchecking first
        /// turns partly checked ancestors back to false, then recomputes them.
        /// </summary>
        internal void SetIsCheckedForSingle(bool? isChecked, bool isCheckParentState)
		{
			if (_isChecked == isChecked) return;

			_isChecked = isChecked;
			RaisePropertyChanged(() => IsChecked);

			if (isChecked.HasValue == false) 
				return;

			if (isChecked.Value)
			{
				var selectItems = GetRootParent(this).SelectedItems
					.Where(s => s != this && s.IsChecked != false);

                foreach (var item in selectItems)
                {
                    item.SetIsCheckedForSingle(false, false);
                    CheckParentStateForSingle(item.Parent);
                }
            }
			else
			{
				if (isCheckParentState)
					ResetParentStateForSingle(Parent);
			}

			if (isCheckParentState)
				CheckParentStateForSingle(Parent);
		}

        /// <summary>
        /// Checking sets only this node; unchecking also clears every checked or partly checked
        /// descendant, each without its own ancestor walk. The parent is then recomputed only if it
        /// has the same type.
        /// </summary>
        internal void SetIsCheckedForDefaultWithOutChildMultiple(bool? isChecked, bool isCheckParentState)
		{
			if (_isChecked == isChecked) return;

			_isChecked = isChecked;
			RaisePropertyChanged(() => IsChecked);
			
			if (isChecked.HasValue == false) 
				return;

			if (isChecked.Value == false)
			{
				// SelectedItemsWithNull returns a finished list of descendants, so unchecking them
				// here does not change what is iterated.
				foreach (var item in SelectedItemsWithNull)
					item.SetIsCheckedForDefaultWithOutChildMultiple(false, false);
			}

			if (isCheckParentState)
				CheckParentStateForDefaultWithOutChildMultiple(Parent);
		}

		/// <summary>
		/// Whether checking or unchecking, with isCheckParentState true this clears every other
		/// node of this type in the tree that is checked or partly checked, then marks its
		/// ancestors. Calls made with false only store the value.
		/// </summary>
		internal void SetIsCheckedForDefaultWithOutChildMultipleWithSingle(bool? isChecked, bool isCheckParentState)
		{
			if (_isChecked == isChecked) return;

			_isChecked = isChecked;
			RaisePropertyChanged(() => IsChecked);

			if (isCheckParentState)
			{
				SetParentStateForDefaultWithOutChildMultipleWithSingle(this);
				CheckParentStateForDefaultWithOutChildMultipleWithSingle(Parent);
			}
		}

        /// <summary>
        /// Only additions are handled; removals, moves, replacements and resets leave states as
        /// they are.
        /// </summary>
        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add) 
				return;

			foreach (CheckTreeViewItem item in e.NewItems)
			{
				CheckIsCheckedLogic(item);
			}
		}

        /// <summary>
        /// A DefaultWithOutParentUnchecked child added under a checked parent starts checked,
        /// through SetIsChecked so nothing else is propagated. A child with no parent, or one under
        /// an unchecked parent, keeps its state. The parent tested is the child's own Parent, not
        /// the list it was added to.
        /// </summary>
        private void CheckIsCheckedLogic(CheckTreeViewItem checkItem)
		{
			if (checkItem.TreeViewCheckType == TreeViewCheckType.DefaultWithOutParentUnchecked)
			{
				if (checkItem.Parent == null) 
					return;

				if (checkItem.Parent.IsChecked == true)
					checkItem.SetIsChecked(true);
			}
		}

        /// <summary>
        /// Searches from the root so the nodes cleared can sit anywhere in the tree; the root
        /// itself is never among them because SelectedItemsWithNull lists only descendants. ToList
        /// takes the matches before any state changes.
        /// </summary>
        private void SetParentStateForDefaultWithOutChildMultipleWithSingle(CheckTreeViewItem item)
		{
			var selectItems = GetRootParent(item).SelectedItemsWithNull
				.Where(s => s != item && s.TreeViewCheckType == TreeViewCheckType.DefaultWithOutChildMultipleWithSingle)
				.ToList();
			
			foreach (var selectItem in selectItems)
				selectItem.SetIsCheckedForDefaultWithOutChildMultipleWithSingle(false, false);
		}

        /// <summary>
        /// A parent of this type is never set to true from its children: any selected child gives
        /// null, none gives false. The assignment goes through the parent's setter, which runs its
        /// own type logic, and the walk then continues through CheckParentStateForSingle, which
        /// updates only Default-type ancestors.
        /// </summary>
        private void CheckParentStateForDefaultWithOutChildMultiple(CheckTreeViewItem parent)
		{
			if (parent == null) 
				return;

			if (parent.TreeViewCheckType == TreeViewCheckType.DefaultWithOutChildMultiple)
			{
				if (parent.SelectedChildItems.Any())
					parent.IsChecked = null;
				else
					parent.IsChecked = false;

				CheckParentStateForSingle(parent.Parent);
			}
		}

		/// <summary>
		/// Climbs while ancestors have either of the two types, setting null when any node below is
		/// selected and false otherwise, and stops at the first other type. Passing false to the
		/// raw routine keeps these writes from clearing other nodes.
		/// </summary>
		private void CheckParentStateForDefaultWithOutChildMultipleWithSingle(CheckTreeViewItem parent)
		{
			if(parent == null) 
				return;

			if(parent.TreeViewCheckType == TreeViewCheckType.DefaultWithOutChildMultipleWithSingle || 
				parent.TreeViewCheckType == TreeViewCheckType.DefaultWithOutChildMultiple)
			{
				if(parent.SelectedChildItems.Any())
					parent.SetIsCheckedForDefaultWithOutChildMultipleWithSingle(null, false);
				else
					parent.SetIsCheckedForDefaultWithOutChildMultipleWithSingle(false, false);

				CheckParentStateForDefaultWithOutChildMultipleWithSingle(parent.Parent);
			}
		}

		/// <summary>
		/// Follows Parent links until one is null; that node is the root.
		/// </summary>
		private CheckTreeViewItem GetRootParent(CheckTreeViewItem item)
		{
			if (item.Parent != null)
			{
				return GetRootParent(item.Parent);
			}

			return item;
		}

        /// <summary>
        /// Every partly checked ancestor becomes false through its setter, up to the root; checked
        /// or unchecked ancestors are left alone but the climb continues past them.
        /// </summary>
        private void ResetParentStateForSingle(CheckTreeViewItem parent)
        { 
			if (parent == null) 
				return;

			if (parent.IsChecked == null) 
				parent.IsChecked = false;

			ResetParentStateForSingle(parent.Parent);
		}

        /// <summary>
        /// Unlike CheckParentState, ancestors of other types are skipped rather than ending the
        /// walk. A Default ancestor gets null if any descendant is selected and false otherwise,
        /// never true; for example, a parent with one checked grandchild becomes null.
        /// </summary>
        private void CheckParentStateForSingle(CheckTreeViewItem parent)
		{
			if (parent == null) 
				return;

			if (parent.TreeViewCheckType != TreeViewCheckType.Default)
			{
				CheckParentStateForSingle(parent.Parent); 
				return;
			}

			if (parent.SelectedChildItems.Any())
				parent.IsChecked = null;
			else
				parent.IsChecked = false;

			CheckParentStateForSingle(parent.Parent);
		}

        /// <summary>
        /// Stops at the first ancestor that is not Default. For a parent with three children, all
        /// true gives true; one or two true gives null; none true but one null gives null;
        /// otherwise false. The result is written with SetIsChecked, so it is not pushed back down
        /// to siblings.
        /// </summary>
        private void CheckParentState(CheckTreeViewItem parent)
		{
			if (parent == null) 
				return;

			if (parent.TreeViewCheckType != TreeViewCheckType.Default) 
				return;

			if (parent.Items.Count(s => s.IsChecked != null && s.IsChecked.Value) == parent.Items.Count)
			{
				parent.SetIsChecked(true);
			}
			else if (parent.Items.Count(s => s.IsChecked != null && s.IsChecked.Value) >= 1)
			{
				parent.SetIsChecked(null);
			}
			else if (parent.Items.Count(s => s.IsChecked == null) >= 1)
			{
				parent.SetIsChecked(null);
			}
			else
			{
				parent.SetIsChecked(false);
			}

			CheckParentState(parent.Parent);
		}

		#endregion Method

		#region Init Commands

		private void InitSubmenuOpenedCommand()
        {
            ContextMenuOpenedCommand = new RelayCommand(() => {IsSelected = true;});
        }

        public RelayCommand ContextMenuOpenedCommand { get; private set; }

		private void InitMenuItemRefreshCommand()
		{
			MenuItemRefreshCommand = new RelayCommand(OnMenuItemRefreshClick);
		}

		public RelayCommand MenuItemRefreshCommand { get; private set; }

		private void InitMenuItemNewFolderCommand()
		{
			// The flag is raised before the event, so OpenNewFolder fires (when the box was
			// closed) ahead of MenuItemNewFolder.
			MenuItemNewFolderCommand = new RelayCommand(() =>
			{
				IsOpenForNewFolder = true;
				OnMenuItemNewFolder();
			});
		}

		public RelayCommand MenuItemNewFolderCommand { get; private set; }

		private void InitNewFolderTextLoadedCommand()
		{
			// The event source must be a TextBox; any other source makes the cast throw.
			NewFolderTextLoadedCommand = new RelayCommand<RoutedEventArgs>(e => ((TextBox)e.Source).SelectAll());
		}

		public RelayCommand<RoutedEventArgs> NewFolderTextLoadedCommand { get; private set; }

		private void InitNewFolderClick()
		{
			// The box is closed before NewFolder is raised with the current text, which is still
			// null if nothing was ever entered.
			NewFolderClick = new RelayCommand(() =>
			{
				IsOpenForNewFolder = false;
				OnNewFolder(new EventArgsT<string>(NewFolderText));
			});
		}

		public RelayCommand NewFolderClick { get; private set; }

		private void InitCheckedCommand()
		{
			CheckedCommand = new RelayCommand(() => {OnChecked(EventArgs.Empty);});
		}

		public RelayCommand CheckedCommand { get; private set; }

		private void InitUncheckedCommand()
		{
			UncheckedCommand = new RelayCommand(() => {OnUnChecked(EventArgs.Empty);});
		}

		public RelayCommand UncheckedCommand { get; private set; }

		private void InitMouseLeftButtonDownCommand()
		{
			// Clicks are ignored with Shift held, or when the pointer is over a CheckBox or
			// ToggleButton or an element for which FindVisualParent returns one, leaving those to
			// the control. Otherwise MouseSelected is raised; an unchecked node is then checked
			// and selected and the click marked handled, while a checked or partly checked node
			// only raises the event.
			MouseLeftButtonDownCommand = new RelayCommand<MouseButtonEventArgs>(e =>
			{
				if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) return;
				if ((Mouse.DirectlyOver as CheckBox ??
				     (Mouse.DirectlyOver as FrameworkElement).FindVisualParent<CheckBox>()) != null) return;
				if ((Mouse.DirectlyOver as ToggleButton ??
				     (Mouse.DirectlyOver as FrameworkElement).FindVisualParent<ToggleButton>()) != null) return;

				OnMouseSelected();

				if (IsChecked != false) return;
				IsChecked = true;
				IsSelected = true;
				e.Handled = true;
			});
		}

		public RelayCommand<MouseButtonEventArgs> MouseLeftButtonDownCommand { get; private set; }

		#endregion Init Commands

		#region Properties, Events

		/// <summary>
		/// Read by the IsChecked setter to pick the propagation routine.
		/// </summary>
		public TreeViewCheckType TreeViewCheckType { get; protected internal set; }

        /// <summary>
        /// Expanded or Collapsed is raised before the change notice, and only when the value
        /// actually changes.
        /// </summary>
        public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if (_isExpanded == value) 
					return;

				_isExpanded = value;

				if (_isExpanded)
					OnExpanded();
				else
					OnCollapsed();

				RaisePropertyChanged(() => IsExpanded);
			}
		}

		bool _isExpanded;
		bool _isSelected;

		public event EventHandler Expanded;
		public event EventHandler Collapsed;

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				if (_isSelected == value) 
					return;

				_isSelected = value;
				RaisePropertyChanged(() => IsSelected);
			}
		}

		/// <summary>
		/// The state is compared before dispatch, so setting the current value does nothing and
		/// raises no event. Afterwards the stored value decides the follow-up: true also selects
		/// the node and raises CheckedForMouseDown, false raises UncheckedForMouseDown, and null
		/// raises neither.
		/// </summary>
		public virtual bool? IsChecked
		{
			get => _isChecked;
			set
			{
				if (_isChecked == value) 
					return;

				// Single only stores the value and recomputes Default ancestors; unlike
				// SingleForCascade it does not uncheck other nodes.
				if(TreeViewCheckType == TreeViewCheckType.SingleForCascade)
                    SetIsCheckedForSingle(value, true);
				else if(TreeViewCheckType == TreeViewCheckType.Single)
                {
                    _isChecked = value;
                    RaisePropertyChanged(() => IsChecked);
                    CheckParentStateForSingle(Parent);
                }
                else if(TreeViewCheckType == TreeViewCheckType.Default)
                    SetIsCheckedForDefault(value, true);
				else if(TreeViewCheckType == TreeViewCheckType.DefaultWithOutParentUnchecked)
					SetIsCheckedForDefaultWithOutParentUnchecked(value);
				else if (TreeViewCheckType == TreeViewCheckType.DefaultWithOutChildMultiple)
					SetIsCheckedForDefaultWithOutChildMultiple(value, true);
				else if (TreeViewCheckType == TreeViewCheckType.DefaultWithOutChildMultipleWithSingle)
					SetIsCheckedForDefaultWithOutChildMultipleWithSingle(value, true);

				if (_isChecked != null && _isChecked.Value)
				{
					IsSelected = true;
					OnCheckedForMouseDown();
				}

			    if (_isChecked == false)
			        OnUncheckedForMouseDown();
			}
		}

		public CheckTreeViewItem Parent { get; private set; }

        public ObservableCollection<CheckTreeViewItem> Items { get; private set; }

        /// <summary>
        /// Returns the deepest checked nodes under this one. A checked child gives its own selected
        /// descendants if it has any, otherwise itself; an unchecked or partly checked child is
        /// searched further. If nothing is found and this node is checked, it returns itself.
        /// Example: with child B checked and childless, and child C unchecked with a checked child
        /// D, the result is B and D.
        /// </summary>
        public IEnumerable<CheckTreeViewItem> SelectedChildItems
		{
			get
			{
				var returnItems = new List<CheckTreeViewItem>();

				foreach (var item in Items)
				{
					if (item.IsChecked != null && item.IsChecked.Value)
					{
						if (item.Items.Count > 0)
						{
							if (item.SelectedChildItems.Any())
							{
								returnItems.AddRange(item.SelectedChildItems);
							}
							else
							{
								returnItems.Add(item);
							}
						}
						else
						{
							returnItems.Add(item);
						}
					}
					else
					{
						returnItems.AddRange(item.SelectedChildItems);
					}
				}

				if (IsChecked != null && IsChecked.Value && returnItems.Count == 0)
				{
					returnItems.Add(this);
				}

				return returnItems;
			}
		}

		/// <summary>
		/// Lists this node if its state is true, then every descendant whose state is true, depth
		/// first; partly checked nodes are left out.
		/// </summary>
		public IEnumerable<CheckTreeViewItem> SelectedItems
		{
			get
			{
				var returnItems = new List<CheckTreeViewItem>();

				if (IsChecked != null)
				{
					if (IsChecked.Value)
					{
						returnItems.Add(this);
					}
				}

				foreach (var item in Items)
				{
					returnItems.AddRange(item.SelectedItems);
				}

				return returnItems;
			}
		}

		/// <summary>
		/// Lists descendants only, not this node, whose state is true or null, each parent before
		/// its own descendants.
		/// </summary>
		public IEnumerable<CheckTreeViewItem> SelectedItemsWithNull
		{
			get
			{
				var returnItems = new List<CheckTreeViewItem>();

				foreach (var item in Items)
				{
					if (item.IsChecked == null || item.IsChecked.Value)
					{ 
						returnItems.Add(item);
					}

					returnItems.AddRange(item.SelectedItemsWithNull);
				}

				return returnItems;
			}
		}

        /// <summary>
        /// OpenNewFolder is raised only on a change to true, before the notice; closing raises
        /// nothing.
        /// </summary>
        public bool IsOpenForNewFolder
		{
			get => _isOpenForNewFolder;
			set
			{
				if (_isOpenForNewFolder == value) 
					return;

				_isOpenForNewFolder = value;

				if (_isOpenForNewFolder)
					OnOpenNewFolder();

				RaisePropertyChanged(() => IsOpenForNewFolder);
			}
		}

		bool _isOpenForNewFolder;

		public string NewFolderText
		{
			get => _newFolderText;
			set
			{
				if (_newFolderText == value) 
					return;

				_newFolderText = value;
				RaisePropertyChanged(() => NewFolderText);
			}
		}

		string _newFolderText;

		public object Tag { get; set; }

        public event EventHandler MenuItemRefreshClick;
        public event EventHandler MenuItemNewFolder;
        public event EventHandler Checked;
        public event EventHandler UnChecked;
        public event EventHandler<EventArgsT<string>> NewFolder;
        public event EventHandler OpenNewFolder;

		public event EventHandler CheckedForMouseDown;

		public event EventHandler UncheckedForMouseDown;

		public event EventHandler MouseSelected;

		#endregion Properties, Events

		#region Functions
		
		protected virtual void OnMouseSelected()
		{
			MouseSelected?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnCheckedForMouseDown()
		{
			CheckedForMouseDown?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnUncheckedForMouseDown()
		{
			UncheckedForMouseDown?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnOpenNewFolder()
		{
			OpenNewFolder?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnNewFolder(EventArgsT<string> e)
		{
			NewFolder?.Invoke(this, e);
		}

		protected virtual void OnMenuItemNewFolder()
		{
			MenuItemNewFolder?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnUnChecked(EventArgs e)
		{
			UnChecked?.Invoke(this, e);
		}

		protected virtual void OnChecked(EventArgs e)
		{
			Checked?.Invoke(this, e);
		}

		protected virtual void OnMenuItemRefreshClick()
		{
			MenuItemRefreshClick?.Invoke(this, EventArgs.Empty);
		}
		protected virtual void OnExpanded()
		{
			Expanded?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnCollapsed()
		{
			Collapsed?.Invoke(this, EventArgs.Empty);
		}

        #endregion Functions
	}
}
