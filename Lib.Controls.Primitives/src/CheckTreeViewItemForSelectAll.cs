/*
 * A tree node that adds an IsSelectAll flag, raising a change notice only when the value changes;
 * the template selector matches this exact type to give it the select-all template.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Lib.Controls.Primitives
{
	public class CheckTreeViewItemForSelectAll : CheckTreeViewItem
	{
		#region IsSelectAll

		bool _isSelectAll;

		public bool IsSelectAll
		{
			get => _isSelectAll;
			set
			{
				if (_isSelectAll == value) return;

				_isSelectAll = value;
				RaisePropertyChanged(() => IsSelectAll);
			}
		}

		#endregion IsSelectAll

		public CheckTreeViewItemForSelectAll(CheckTreeViewItem parent = null) : base(parent)
		{
		}
	}
}
