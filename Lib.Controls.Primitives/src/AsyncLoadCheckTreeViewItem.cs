/*
 * A placeholder child that AddAsyncItem puts under a node and the template selector draws with its
 * own template; its check state always reads false and its setter passes only false to the base.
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
	public class AsyncLoadCheckTreeViewItem : CheckTreeViewItem
    {
        public AsyncLoadCheckTreeViewItem(CheckTreeViewItem parent) : base(parent)
        {
        }

        public override bool? IsChecked
        {
            get => false;
            set => base.IsChecked = false;
        }
    }
}
