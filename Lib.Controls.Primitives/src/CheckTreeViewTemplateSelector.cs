/*
 * Picks the data template for a tree node from its exact runtime type: the select-all node and the
 * placeholder node get their own templates, and everything else, null included, gets the normal
 * one.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Threading;
using Lib.Controls.Primitives;

namespace Lib.Controls.Primitives
{
	public class CheckTreeViewTemplateSelector : DataTemplateSelector
	{
		public DataTemplate NormalForDataTemplate { get; set; }

		public DataTemplate SelectAllForDataTemplate { get; set; }
		
		public DataTemplate AsyncItemTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item != null)
			{
				// Because GetType is compared for equality, subclasses of these types fall through
				// to the normal template.
				if (item.GetType() == typeof(CheckTreeViewItemForSelectAll))
				{
					return SelectAllForDataTemplate;
				}
				if (item.GetType() == typeof(AsyncLoadCheckTreeViewItem))
				{
					return AsyncItemTemplate;
				}
			}

			return NormalForDataTemplate;
		}
	}
}
